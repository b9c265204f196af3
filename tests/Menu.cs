/*
 * Holds the helpers the renderer tests share: they build a controller, items and a menu bar,
 * render the bar to a string and check the order of parts in the HTML. Controller fixes the
 * application path /shop and the current skin blue but gives the user the original skin green. A
 * URL built from the original skin can therefore be told apart from one built from the current
 * skin. Tests build with Bar, write with Render, and check with AssertInOrder or xUnit's Contains
 * asserts.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using Xunit;

namespace WidgetsLib.Tests
{
    /// <summary>
    /// Builds what a page of the application gives the menu, and reads what it writes.
    /// </summary>
    internal static class Menu
    {
        /// <summary>
        /// query defaults to no query values and publicUrl to null, the case of a controller
        /// without a public application.
        /// </summary>
        public static FenlalioControllerBase Controller(string screen, ControllerType type = ControllerType.Standard, string query = "", string publicUrl = null)
        {
            return new FenlalioControllerBase
            {
                ControllerType = type,
                Request = new HttpRequest("", "http://localhost/shop/" + screen, query),
                ScreenCode = screen,
                ApplicationPath = "/shop",
                SkinCode = "blue",
                PublicApplicationUrl = publicUrl,
                CurrentUserContext = { OriginalSkinCode = "green" }
            };
        }

        /// <summary>An item whose label is its screen code in lower case.</summary>
        public static MenuBarItem Item(MenuBarItemTypeEnum type, string screen)
        {
            // The lower-case label lets a test tell link text (home) from the screen code in the
            // href (/shop/HOME).
            return new MenuBarItem { MenuItemType = type, ScreenCode = screen, Label = new StringValueWrapper(screen.ToLowerInvariant()) };
        }

        public static MVCViewMainMenuWidget Bar(IMVCViewWidgetRenderer renderer, FenlalioControllerBase controller, params MenuBarItem[] items)
        {
            var menu = new MVCViewMainMenuWidget { Controller = controller, Renderer = renderer };
            // Items are appended to the widget's own list, which starts empty, so the list is not
            // replaced.
            menu.Items.AddRange(items);
            return menu;
        }

        public static MVCViewSpan Span(string text)
        {
            return new MVCViewSpan { Text = new StringValueWrapper(text) };
        }

        public static string Render(MVCViewMainMenuWidget menu)
        {
            var text = new StringWriter();
            // Each call gets a fresh StringWriter, so the result holds only this bar's HTML.
            menu.Render(new HtmlTextWriter(text));
            return text.ToString();
        }

        /// <summary>Asserts that each part stands in the HTML after the one before it.</summary>
        public static void AssertInOrder(string html, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                // Each search starts where the previous match ended, so the parts must appear in
                // order without overlapping. For example, in "ab" the parts "ab" then "b" fail,
                // because the search for "b" starts at 2.
                int found = html.IndexOf(part, at, StringComparison.Ordinal);
                // The message gives the search position and the whole HTML so that a failing
                // fragment can be located.
                Assert.True(found >= 0, "Not found after position " + at + ": " + part + "\nin: " + html);
                at = found + part.Length;
            }
        }
    }
}
