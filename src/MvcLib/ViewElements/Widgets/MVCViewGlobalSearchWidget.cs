using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets
{
    /// <summary>
    /// The search box that searches the whole application, with its icon when a path is set.
    /// </summary>
    public class MVCViewGlobalSearchWidget : MVCViewElement
    {
        public string GlobalSearchIconImagePath { get; set; }

        protected override string DefaultCssClass
        {
            get { return "GlobalSearch "; }
        }

        protected override void WriteChildren(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"text\" name=\"globalSearch\" />");
            if (!string.IsNullOrEmpty(GlobalSearchIconImagePath))
            {
                new MVCViewImage { Source = new StringValueWrapper(GlobalSearchIconImagePath) }.Render(writer);
            }
        }
    }
}
