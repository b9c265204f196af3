namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Triggers
{
    /// <summary>
    /// A script that an element runs when an event of it fires.
    /// </summary>
    public class MVCViewElementJavascriptTrigger
    {
        public string Javascript { get; set; }
    }
}
