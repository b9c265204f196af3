using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib.Expressions;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements
{
    /// <summary>
    /// A span holding a text, written as given so that entities such as &amp;nbsp; stay entities.
    /// </summary>
    public class MVCViewSpan : MVCViewElement
    {
        public StringValueWrapper Text { get; set; }

        public MVCViewSpan(string sentenceCode = null) : base(sentenceCode)
        {
        }

        protected override string TagName
        {
            get { return "span"; }
        }

        protected override void WriteChildren(HtmlTextWriter writer)
        {
            writer.Write(Text?.Value);
        }
    }

    /// <summary>
    /// A link whose text is written as given.
    /// </summary>
    public class MVCViewLink : MVCViewSpan
    {
        public StringValueWrapper Href { get; set; }

        protected override string TagName
        {
            get { return "a"; }
        }

        protected override void WriteAttributes(HtmlTextWriter writer)
        {
            writer.WriteAttribute("href", Href?.Value);
            base.WriteAttributes(writer);
        }
    }
}
