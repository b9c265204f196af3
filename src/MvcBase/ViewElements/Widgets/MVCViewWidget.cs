using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib.ViewElements;

namespace Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets
{
    /// <summary>
    /// An element whose HTML is written by its renderer.
    /// </summary>
    public class MVCViewWidget : MVCViewElement
    {
        public IMVCViewWidgetRenderer Renderer { get; set; }

        protected override void RenderInternal(HtmlTextWriter writer)
        {
            Renderer.RenderWidget(this, writer);
        }
    }

    /// <summary>
    /// Writes the HTML of a widget.
    /// </summary>
    public interface IMVCViewWidgetRenderer
    {
        void RenderWidget(MVCViewWidget widget, HtmlTextWriter writer);
    }
}
