/*
 * Tests the HTML that MenuWidgetRenderSimple writes, with static imports so that Left, Center,
 * Right and Mode name the item types. They check the layout with a selected center item and that
 * one renderer instance carries no cells from one bar into the next. They also check that VAT
 * controllers add the request query to center links and send home to the public application.
 * Finally they cover the drop-down for center items past the fifth and the table that
 * notifications and extra elements share.
 */
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using Fenlalio.CommonLibrary.WidgetsLib;
using Xunit;
using static Fenlalio.CommonLibrary.MvcLib.MenuBarItemTypeEnum;
using static WidgetsLib.Tests.Menu;

namespace WidgetsLib.Tests
{
    public class MenuWidgetRenderSimpleTests
    {
        /// <summary>
        /// This creates a new renderer per call, so only the reuse test shares one instance between
        /// bars.
        /// </summary>
        private static MVCViewMainMenuWidget Bar(FenlalioControllerBase controller, params MenuBarItem[] items)
        {
            return Menu.Bar(new MenuWidgetRenderSimple(), controller, items);
        }

        [Fact]
        public void Writes_the_bar_with_the_selected_center_item()
        {
            // ORDERS is both the controller's screen and the third item, so that item is expected
            // in the Selected cell with the arrow. The expected links carry no query because the
            // controller is Standard, unlike in the VAT tests.
            var menu = Bar(Controller("ORDERS", query: "page=3"), Item(Left, "HOME"), Item(Center, "CUSTOMERS"), Item(Center, "ORDERS"),
                Item(Right, "EXIT"), Item(Mode, "ADMIN"));
            menu.NotificationWidget = Span("2 new");

            string html = Render(menu);

            // Mode (ADMIN) is expected before Right (EXIT), then the notification. The search box
            // is expected even though HasGlobalSearch stays false, with its icon taken from the
            // blue skin's folder.
            AssertInOrder(html,
                "<tr><td class=\"MenuSeparator \"></td><td class=\"MenuItem MenuBackground Hoverable \"><div class=\"MenuItemCell \"><a href=\"/shop/HOME\">home</a></div></td>",
                "<td class=\"MenuSeparator \"></td><td class=\"MenuItem MenuBackground Hoverable \"><div class=\"MenuItemCell \"><a href=\"/shop/CUSTOMERS\">customers</a></div></td><td class=\"MenuSeparator \"></td>",
                "<td class=\"MenuItem Selected \"><div class=\"MenuItemCell \"><div class=\"SelectedArrow\"><a href=\"/shop/ORDERS\">orders</a></div></div></td>",
                "<a href=\"/shop/ADMIN\">",
                "<a href=\"/shop/EXIT\">",
                "<td><span>2 new</span></td>",
                "<div class=\"GlobalSearch \"><input type=\"text\" name=\"globalSearch\" /><img src=\"/shop/Skins/blue/Images/search.png\" /></div>",
                "</tr></table><script");
            // With only two center items there is no drop-down, and without extra elements there
            // is no 220px table.
            Assert.DoesNotContain("<select", html);
            Assert.DoesNotContain("220px", html);
        }

        [Fact]
        public void A_second_bar_through_the_same_renderer_keeps_none_of_the_first_bars_cells()
        {
            var renderer = new MenuWidgetRenderSimple();
            // The first bar's HTML is thrown away; the test only checks that nothing from it
            // reaches the second bar.
            Render(Menu.Bar(renderer, Controller("ORDERS"), Item(Left, "HOME"), Item(Right, "EXIT"), Item(Mode, "ADMIN")));

            string html = Render(Menu.Bar(renderer, Controller("ORDERS"), Item(Center, "ORDERS")));

            Assert.DoesNotContain("/shop/HOME", html);
            Assert.DoesNotContain("/shop/EXIT", html);
            Assert.DoesNotContain("/shop/ADMIN", html);
        }

        /// <summary>
        /// The expected href appends "?" and the raw query only when the query is not empty, so ""
        /// gives plain /shop/ORDERS.
        /// </summary>
        [Theory]
        [InlineData("page=3&skin=blue&AuthorityVat=gov", "?page=3&skin=blue&AuthorityVat=gov")]
        [InlineData("skin=blue&AuthorityVat=gov", "?skin=blue&AuthorityVat=gov")]
        [InlineData("", "")]
        public void Vat_center_links_carry_the_request_query_values(string query, string expected)
        {
            string html = Render(Bar(Controller("HOME", ControllerType.VAT, query), Item(Center, "ORDERS")));

            Assert.Contains("<a href=\"/shop/ORDERS" + expected + "\">", html);
        }

        [Theory]
        [InlineData("http://localhost/public", "http://localhost/public?skin=green")]
        [InlineData(null, "/shop/HOME")]
        public void Vat_home_goes_to_the_public_application_when_there_is_one(string publicUrl, string expected)
        {
            // With a public URL, home links to it with ?skin= and the original skin green, not the
            // current blue. With null it falls back to /shop/HOME.
            string html = Render(Bar(Controller("ORDERS", ControllerType.VAT, publicUrl: publicUrl), Item(Left, "HOME")));

            Assert.Contains("<a href=\"" + expected + "\">home</a>", html);
        }

        [Fact]
        public void Items_after_the_fifth_go_into_the_drop_down_which_shows_the_selected_one()
        {
            // Screen C7 selects the last item. C1 to C5 stay links, and C6 and C7 become options.
            var menu = Bar(Controller("C7"));
            for (int i = 1; i <= 7; i++)
                menu.Items.Add(Item(Center, "C" + i));

            string html = Render(menu);

            // The selected form has no blank option, marks C7 selected, and gives the drop-down
            // cell the Selected class with the arrow inside the cell div.
            AssertInOrder(html,
                "<a href=\"/shop/C5\">",
                "<td class=\"MenuItem ExtraItems Selected \"><div class=\"MenuItemCell \" style=\"position:relative; line-height:44px\"><div class=\"SelectedArrow\"><select id=\"extraItems\" name=\"extraItems\" class=\"round_sb\" onchange=\"window.location.href = $('#extraItems').val()\"><option value=\"/shop/C6\">c6</option><option value=\"/shop/C7\" selected=\"selected\">c7</option></select>");
            Assert.DoesNotContain("<a href=\"/shop/C6\"", html);
        }

        [Fact]
        public void Extra_elements_stand_each_in_a_cell_beside_the_notifications()
        {
            var menu = Bar(Controller("ORDERS"), Item(Center, "ORDERS"));
            menu.NotificationWidget = Span("2 new");
            menu.ExtraElements.Add(Span("a"));
            menu.ExtraElements.Add(Span("b"));

            // The notification fills the first cell of a 220px table. The second cell holds an
            // inner table with one cell per extra element, in the order they were added.
            Assert.Contains("<table width=\"220px\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr><td><span>2 new</span></td><td>"
                + "<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr><td><span>a</span></td><td><span>b</span></td></tr></table></td></tr></table>",
                Render(menu));
        }
    }
}
