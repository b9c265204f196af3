/*
 * Renders one main menu bar twice to the console, once with each renderer, so that their HTML can
 * be compared. Main passes Render a controller type, a renderer and the four item types that
 * renderer reads. Render then builds a controller for the ORDERS screen under /shop and a list of
 * eleven items made by Item. It writes an MVCViewMainMenuWidget with a notification span and
 * global search through an HtmlTextWriter on the console.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using Fenlalio.CommonLibrary.WidgetsLib;

namespace Example
{
    /// <summary>
    /// Builds one menu and prints its HTML as both renderers write it.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Render(ControllerType.Standard, new MenuWidgetRender(),
                MenuBarItemTypeEnum.Home, MenuBarItemTypeEnum.Normal, MenuBarItemTypeEnum.Administration, MenuBarItemTypeEnum.Options);
            Console.WriteLine();
            Console.WriteLine();
            // The simple renderer reads Left, Center, Mode and Right, so Mode takes the
            // administration slot and Right takes the options slot.
            Render(ControllerType.VAT, new MenuWidgetRenderSimple(),
                MenuBarItemTypeEnum.Left, MenuBarItemTypeEnum.Center, MenuBarItemTypeEnum.Mode, MenuBarItemTypeEnum.Right);
            Console.WriteLine();
        }

        private static void Render(ControllerType controllerType, IMVCViewWidgetRenderer renderer, MenuBarItemTypeEnum home,
            MenuBarItemTypeEnum middle, MenuBarItemTypeEnum administration, MenuBarItemTypeEnum options)
        {
            // CurrentUserContext is get-only, so the nested initializer sets OriginalSkinCode on
            // the instance the controller already holds.
            var controller = new FenlalioControllerBase
            {
                ControllerType = controllerType,
                Request = new HttpRequest("", "http://localhost/shop/ORDERS", "page=3&skin=blue&AuthorityVat=gov"),
                ScreenCode = "ORDERS",
                ApplicationPath = "/shop",
                SkinCode = "blue",
                PublicApplicationUrl = "http://localhost/public",
                CurrentUserContext = { OriginalSkinCode = "blue" }
            };

            var items = new List<MenuBarItem> { Item(home, "Home") };
            // There are seven middle items, so Orders and Stock come after the fifth, where the
            // tests expect the drop-down. Orders is the one whose screen code equals ScreenCode,
            // which InitializeItems looks for.
            foreach (var label in new[] { "Customers", "Products", "Invoices", "Payments", "Reports", "Orders", "Stock" })
            {
                items.Add(Item(middle, label));
            }
            items.Add(Item(administration, "Administration"));
            items.Add(Item(options, "Options"));

            var menu = new MVCViewMainMenuWidget
            {
                Controller = controller,
                Renderer = renderer,
                Items = items,
                NotificationWidget = new MVCViewSpan { Text = new StringValueWrapper("2 new messages") },
                HasGlobalSearch = true
            };

            var writer = new HtmlTextWriter(Console.Out);
            menu.Render(writer);
            // Flush pushes what the writer still holds to the console before Main writes its blank
            // lines.
            writer.Flush();
        }

        private static MenuBarItem Item(MenuBarItemTypeEnum type, string label)
        {
            // Screen codes are the upper-cased labels, so "Orders" gives ORDERS, and GenerateUrl
            // turns that into /shop/ORDERS.
            return new MenuBarItem { MenuItemType = type, ScreenCode = label.ToUpperInvariant(), Label = new StringValueWrapper(label) };
        }
    }
}
