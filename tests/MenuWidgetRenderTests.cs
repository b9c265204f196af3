/*
 * Tests the HTML that MenuWidgetRender writes, whose classes end in Alt. They cover the full bar
 * with a selected middle item, a selected home item, and the drop-down past the fifth Normal item
 * in its selected and unselected forms. They also check that a renderer instance carries nothing
 * into the next bar, and the fillers written when the notification, options or global search are
 * missing. Each AssertInOrder fragment must follow the one before it.
 */
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using Fenlalio.CommonLibrary.WidgetsLib;
using Xunit;
using static Fenlalio.CommonLibrary.MvcLib.MenuBarItemTypeEnum;
using static WidgetsLib.Tests.Menu;

namespace WidgetsLib.Tests
{
    public class MenuWidgetRenderTests
    {
        private static MVCViewMainMenuWidget Bar(string screen, params MenuBarItem[] items)
        {
            return Menu.Bar(new MenuWidgetRender(), Controller(screen), items);
        }

        [Fact]
        public void Writes_the_bar_with_the_selected_middle_item()
        {
            // The items are given as Home, Normal, Options, Administration, yet the expected HTML
            // puts the notification right after home and ADMIN before OPTIONS.
            var menu = Bar("ORDERS", Item(Home, "HOME"), Item(Normal, "CUSTOMERS"), Item(Normal, "ORDERS"),
                Item(Options, "OPTIONS"), Item(Administration, "ADMIN"));
            menu.NotificationWidget = Span("2 new");
            menu.HasGlobalSearch = true;

            string html = Render(menu);

            // Home carries hover handlers. The selected middle item's arrow wraps its cell div,
            // and a 100% wide cell fills the gap. OPTIONS shows the more_options image from the
            // skin folder, while the spacer images come from the shared Content folder.
            AssertInOrder(html,
                "<tr><td class=\"MenuItemAlt LeftEdgeAlt \"><span>&nbsp;</span></td>",
                "<td class=\"MenuItemAlt MenuBackgroundAlt HoverableAlt \" onMouseOut=\"menuBarHomeItemHoverAlt(false) \" onMouseOver=\"menuBarHomeItemHoverAlt(true) \"><div class=\"MenuItemCellAlt \"><a href=\"/shop/HOME\" style=\"text-decoration:none\">home</a></div></td>",
                "<td class=\"MenuItemAlt MenuBackgroundAlt \"><span>2 new</span></td>",
                "<td class=\"MenuSeparatorAlt \"><span>&nbsp;</span></td><td class=\"MenuItemAlt MenuBackgroundAlt HoverableAlt \"><div class=\"MenuItemCellAlt \"><a href=\"/shop/CUSTOMERS\" style=\"text-decoration:none\">customers</a></div></td><td class=\"MenuSeparatorAlt \">",
                "<td class=\"MenuItemAlt SelectedAlt \"><div class=\"SelectedArrowAlt\"><div class=\"MenuItemCellAlt \"><a href=\"/shop/ORDERS\" style=\"text-decoration:none\">orders</a></div></div></td><td class=\"MenuSeparatorAlt \">",
                "<td style=\"width:100%\" class=\"MenuBackgroundAlt \">&nbsp;</td>",
                "<a href=\"/shop/ADMIN\"",
                "<a href=\"/shop/OPTIONS\" style=\"text-decoration:none\">options</a><img src=\"/shop/Skins/blue/Images/more_options.png\"",
                "<img src=\"/shop/Content/Images/px.gif\" style=\"visibility:hidden\" width=\"6\" height=\"1\" />",
                "<td class=\"MenuItemAlt MenuBackgroundAlt \"><div class=\"GlobalSearch \" style=\"margin-top:6px\"><input",
                "<td class=\"MenuItemAlt RightEdgeAlt \"><img src=\"/shop/Content/Images/px.gif\" style=\"visibility:hidden\" width=\"10\"",
                "</tr></table><script",
                "$(this).parent().click( function() { document.location.href = url; } );");
            // There is no drop-down with two Normal items. The style block is expected only when
            // notification, options and global search are all missing, as the last test shows.
            Assert.DoesNotContain("<select", html);
            Assert.DoesNotContain("<style", html);
        }

        /// <summary>
        /// With home selected, the left edge and the notification cell both take selected classes,
        /// and the arrow wraps home's cell.
        /// </summary>
        [Fact]
        public void Selected_home_highlights_the_left_edge_and_the_notification_cell_without_an_arrow()
        {
            var menu = Bar("HOME", Item(Home, "HOME"), Item(Normal, "ORDERS"));
            menu.NotificationWidget = Span("2 new");

            AssertInOrder(Render(menu),
                "<td class=\"MenuItemAlt SelectedLeftEdgeAlt \"><span>",
                "<td class=\"MenuItemAlt SelectedAlt \" onMouseOut=\"menuBarHomeItemHoverAlt(false) \" onMouseOver=\"menuBarHomeItemHoverAlt(true) \"><div class=\"SelectedArrowAlt\"><div class=\"MenuItemCellAlt \"><a href=\"/shop/HOME\"",
                "<td class=\"MenuItemAlt SelectedAlt \"><span>2 new</span></td>");
        }

        [Fact]
        public void Items_after_the_fifth_go_into_the_drop_down_which_shows_the_selected_one()
        {
            var items = new MenuBarItem[7];
            for (int i = 0; i < 7; i++)
                items[i] = Item(Normal, "N" + (i + 1));

            // One items array feeds both bars. N6 is the first item in the drop-down, and N1
            // leaves the drop-down with nothing selected.
            string selected = Render(Bar("N6", items));
            string unselected = Render(Bar("N1", items));

            // The selected form has no blank option and marks N6 selected. The arrow div wraps the
            // cell div, whereas the simple renderer puts it inside.
            AssertInOrder(selected,
                "<a href=\"/shop/N5\"",
                "<td class=\"MenuItemAlt ExtraItems SelectedAlt \" style=\"position:relative\"><div class=\"SelectedArrowAlt\"><div class=\"MenuItemCellAlt \" style=\"padding-top:6px\"><select id=\"extraItems\" name=\"extraItems\" class=\"round_sb\" style=\"text-decoration:none\" onchange=\"window.location.href = $('#extraItems').val()\"><option value=\"/shop/N6\" selected=\"selected\">n6</option><option value=\"/shop/N7\">n7</option></select><script");
            Assert.DoesNotContain("<a href=\"/shop/N6\"", selected);
            // The unselected form starts with a blank option. Its cell takes MenuBackgroundAlt
            // before ExtraItems, with no SelectedAlt.
            AssertInOrder(unselected,
                "<td class=\"MenuItemAlt MenuBackgroundAlt ExtraItems \" style=\"position:relative\"><div class=\"MenuItemCellAlt \" style=\"padding-top:6px\"><select",
                "><option value=\"\"></option><option value=\"/shop/N6\">n6</option><option value=\"/shop/N7\">n7</option></select>");
        }

        [Fact]
        public void A_second_bar_through_the_same_renderer_keeps_none_of_the_first_bars_cells()
        {
            var renderer = new MenuWidgetRender();
            var first = Menu.Bar(renderer, Controller("ORDERS"), Item(Home, "HOME"), Item(Options, "OPTIONS"), Item(Administration, "ADMIN"));
            first.NotificationWidget = Span("2 new");
            // The first bar has home, options, administration and a notification, and the second
            // has none of them. Any of them in the second output could only have come through the
            // shared renderer.
            Render(first);

            string html = Render(Menu.Bar(renderer, Controller("ORDERS"), Item(Normal, "ORDERS")));

            Assert.DoesNotContain("/shop/HOME", html);
            Assert.DoesNotContain("2 new", html);
            Assert.DoesNotContain("/shop/OPTIONS", html);
            Assert.DoesNotContain("/shop/ADMIN", html);
        }

        [Fact]
        public void Without_notification_options_or_global_search_the_bar_fills_their_places()
        {
            // There is no notification, no Options item and no global search, and the
            // Administration item is expected not to be written at all.
            string html = Render(Bar("ORDERS", Item(Home, "HOME"), Item(Normal, "ORDERS"), Item(Administration, "ADMIN")));

            // Home's cell widens to 180px, a 150-wide spacer takes the options' place, and a style
            // block follows the table.
            AssertInOrder(html,
                "<div class=\"MenuItemCellAlt \" style=\"text-align:left;width:180px\"><a href=\"/shop/HOME\"",
                "width=\"150\" height=\"1\" />",
                "</table><style type=\"text/css\">");
            Assert.DoesNotContain("ADMIN", html);
            Assert.DoesNotContain("GlobalSearch", html);
        }
    }
}
