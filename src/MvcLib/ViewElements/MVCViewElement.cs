using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenlalio.CommonLibrary.MvcLib.Controllers;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements
{
    /// <summary>
    /// An element of a view, written as one HTML tag with its attributes and children.
    /// </summary>
    public class MVCViewElement
    {
        public FenlalioControllerBase Controller { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string CssClass { get; set; }
        public Unit Width { get; set; }
        public MVCViewElement ParentElement { get; set; }

        /// <summary>Further attributes of the tag, written as given after id, name and class.</summary>
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        /// <param name="sentenceCode">The code of the element's translated text. No translations
        /// are kept here, so it is not used.</param>
        public MVCViewElement(string sentenceCode = null)
        {
        }

        protected virtual string TagName
        {
            get { return "div"; }
        }

        /// <summary>The class written when no CssClass is set.</summary>
        protected virtual string DefaultCssClass
        {
            get { return null; }
        }

        public void Render(HtmlTextWriter writer)
        {
            RenderInternal(writer);
        }

        protected virtual void RenderInternal(HtmlTextWriter writer)
        {
            writer.Write("<" + TagName);
            WriteAttributes(writer);
            writer.Write(">");
            WriteChildren(writer);
            writer.Write("</" + TagName + ">");
        }

        protected virtual void WriteAttributes(HtmlTextWriter writer)
        {
            var attributes = new Dictionary<string, string> { { "id", Id }, { "name", Name }, { "class", CssClass ?? DefaultCssClass } };
            foreach (var attribute in attributes.Concat(Attributes).Where(a => a.Value != null))
            {
                writer.WriteAttribute(attribute.Key, attribute.Value);
            }
        }

        protected virtual void WriteChildren(HtmlTextWriter writer)
        {
        }
    }
}
