namespace Fenlalio.CommonLibrary.Common
{
    /// <summary>
    /// The kind of application a controller serves.
    /// </summary>
    public enum ControllerType
    {
        Standard,
        Public,
        VAT
    }
}
