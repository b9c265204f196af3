using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib.Expressions;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements
{
    /// <summary>
    /// An image; img has no closing tag.
    /// </summary>
    public class MVCViewImage : MVCViewElement
    {
        public StringValueWrapper Source { get; set; }

        protected override void RenderInternal(HtmlTextWriter writer)
        {
            writer.Write("<img");
            writer.WriteAttribute("src", Source?.Value);
            WriteAttributes(writer);
            writer.Write(" />");
        }
    }

    /// <summary>
    /// Markup written as given, such as a script.
    /// </summary>
    public class MVCViewLiteralElement : MVCViewElement
    {
        public string Content { get; set; }

        protected override void RenderInternal(HtmlTextWriter writer)
        {
            writer.Write(Content);
        }
    }
}
