using System.Collections.Generic;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets
{
    /// <summary>
    /// The application's main menu bar. Its renderer places the items by their type.
    /// </summary>
    public class MVCViewMainMenuWidget : MVCViewWidget
    {
        public List<MenuBarItem> Items { get; set; } = new List<MenuBarItem>();

        /// <summary>The element that shows the user's notifications, or null.</summary>
        public MVCViewElement NotificationWidget { get; set; }

        public bool HasGlobalSearch { get; set; }

        /// <summary>Elements written beside the notifications.</summary>
        public List<MVCViewElement> ExtraElements { get; set; } = new List<MVCViewElement>();

        /// <summary>
        /// Returns the item of the screen that the controller shows, or null.
        /// </summary>
        public MenuBarItem InitializeItems()
        {
            return Items.Find(item => item.ScreenCode != null && item.ScreenCode == Controller.ScreenCode);
        }

        public static MVCViewLink CreateMenuLink(FenlalioControllerBase controller, MenuBarItem item)
        {
            return new MVCViewLink
            {
                Controller = controller,
                Href = new StringValueWrapper(CreateUrlFromMenuItem(controller, item)),
                Text = item.Label
            };
        }

        /// <summary>
        /// The URL of the item's screen under the application's path.
        /// </summary>
        public static string CreateUrlFromMenuItem(FenlalioControllerBase controller, MenuBarItem item)
        {
            return controller.GenerateUrl(item.ScreenCode);
        }

        /// <summary>
        /// The public application's URL in the given skin, or an empty string when the controller
        /// has no public application.
        /// </summary>
        public static string ChangePublicMenuLink(FenlalioControllerBase controller, string skinCode)
        {
            if (string.IsNullOrEmpty(controller.PublicApplicationUrl))
                return "";
            return controller.PublicApplicationUrl + "?skin=" + skinCode;
        }

        /// <summary>
        /// The value of a query string item of the controller's request, or null.
        /// </summary>
        public static string GetQueryStringFromControllerRequest(FenlalioControllerBase controller, string name)
        {
            return controller.Request.QueryString[name];
        }
    }
}
