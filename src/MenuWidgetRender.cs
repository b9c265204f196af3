using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.TreeModel.ValueNodes;
using Fenlalio.CommonLibrary.MvcLib.ViewElements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Triggers;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;

namespace Fenlalio.CommonLibrary.WidgetsLib
{
    /// <summary>
    /// This is the render class of the ViewElement MVCViewMainMenuWidget.
    /// </summary>
    public class MenuWidgetRender : IMVCViewWidgetRenderer
    {
        private MVCViewMainMenuWidget _widget;
        private HtmlTextWriter _writer;

        private MVCViewMainMenuItem _leftEdge;
        private MVCViewMainMenuItem _home;
        private MVCViewMainMenuItem _notification;
        private List<MVCViewMainMenuItem> _menuItems;
        private MVCViewMainMenuItem _adminMode;
        private MVCViewMainMenuItem _moreOptions;
        private MVCViewMainMenuItem _globalSearch;
        private MVCViewMainMenuItem _rightEdge;

        /// <summary>
        /// The main method where the ViewElement is rendered in the HTML page.
        /// It initializes all items in the MVCViewMainMenuWidget and writes them with the HTMLTextWriter
        /// </summary>
        /// <param name="widget">The Main Menu Widget.</param>
        /// <param name="writer">The Text writer</param>
        public void RenderWidget(MVCViewWidget widget, HtmlTextWriter writer)
        {
            _widget = (MVCViewMainMenuWidget)widget;
            _writer = writer;

            InitializeElements();

            // The table is opened and closed around all three areas, so every cell that
            // WriteChildren emits must be a table cell.
            _writer.Write("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"MainMenuBarContainerAlt TextRules4 \"><tr>");
            WriteChildren();
            _writer.Write("</tr></table>");

            // Without a notification cell, the left area is narrowed to 60px through an inline
            // style block.
            if (_notification == null)
            {
                writer.Write(
                    "<style type=\"text/css\"> .MainMenuBarContainer .LeftArea { min-width: 60px; width: 60px; } </style>");
            }

            // For every MenuItemCellAlt cell that contains a link, the parent gets a pointer
            // cursor and a click handler. Cells without an anchor, such as edges and spacers, are
            // left alone.
            writer.Write(
                "<script type=\"text/javascript\"> $('.MenuItemCellAlt').each( function(){ var url = $(this).find('a').attr('href'); if(url != undefined) { $(this).parent().css('cursor', 'pointer'); $(this).parent().click( function() { document.location.href = url; } ); }} ); </script>");
        }

        /// <summary>
        /// Generic method to create a menu item in the layout it will be displayed.
        /// </summary>
        /// <param name="menuItem">Definition of the menu item.</param>
        /// <param name="selected">Reference to the selected menu item.</param>
        /// <param name="isHoverable">if set to <c>true</c> [is hoverable].</param>
        /// <param name="hasLeftSeparator">if set to <c>true</c> [has left separator].</param>
        /// <param name="hasRightSeparator">if set to <c>true</c> [has right separator].</param>
        /// <param name="menuPosition">The menu position.</param>
        /// <param name="cellType">Type of the cell.</param>
        /// <param name="onMouseOut">The on mouse out.</param>
        /// <param name="onMouseOver">The on mouse over.</param>
        /// <param name="viewElements">The view elements.</param>
        /// <returns>MVCViewMainMenuItem.</returns>
        private MVCViewMainMenuItem CreateMenuItem(MenuBarItem menuItem, MenuBarItem selected, bool isHoverable, bool hasLeftSeparator, bool hasRightSeparator, MenuItemPosition menuPosition,
            MenuItemCellType cellType, StringValueWrapper onMouseOut, StringValueWrapper onMouseOver, List<MVCViewElement> viewElements)
        {
            var mainMenuItem = new MVCViewMainMenuItem
            {
                IsSelected = menuItem != null && selected != null ? menuItem.Equals(selected) : false,
                IsHoverable = isHoverable,
                HasLeftSeparator = hasLeftSeparator,
                HasRightSeparator = hasRightSeparator,
                ScreenCode = menuItem?.ScreenCode,
                MenuPosition = menuPosition,
                MenuCellType = cellType,
                elements = viewElements,
                OnMouseOut = onMouseOut,
                OnMouseOver = onMouseOver,
                IsPublicApplication = _widget.Controller != null && _widget.Controller.ControllerType == ControllerType.Public
            };

            mainMenuItem.Controller = _widget.Controller;
            return mainMenuItem;
        }

        /// <summary>
        /// Initializes the elements that will be rendered in the HTML page.
        /// </summary>
        private void InitializeElements()
        {
            // The selected item is computed once and shared by all three areas, so at most the
            // items equal to it are highlighted.
            var selected = _widget.InitializeItems();

            InitializeLeftArea(selected);
            InitializeCenterArea(selected);
            InitializeRightArea(selected);
        }

        /// <summary>
        /// Initializes the left area of the widget.
        /// Contains only the Home button and the Notification list.
        /// </summary>
        /// <param name="selected">The reference for the selected menu item.</param>
        private void InitializeLeftArea(MenuBarItem selected)
        {
            var leftEdge = new MVCViewSpan { Text = new StringValueWrapper("&nbsp;") };
            _leftEdge = CreateMenuItem(
                null, //menuItem
                null, //selected
                false, //isHoverable
                false, //hasLeftSeparator
                false, //hasRightSeparator
                MenuItemPosition.LeftEdge, //menuPosition
                MenuItemCellType.EdgeCell, //cellType
                null, //onMouseOut
                null, //onMouseOver
                new List<MVCViewElement> { leftEdge }); //viewElements

            _home = null;
            _notification = null;

            // Notifications are created only inside this branch, so without a Home item there is
            // no notification cell either, even if a NotificationWidget exists.
            var homeMenuItem = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Home);
            if (homeMenuItem != null)
            {
                var homeMenuItemAnchor = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, homeMenuItem);
                _home = CreateMenuItem(
                    homeMenuItem, //menuItem
                    selected, //selected
                    true, //isHoverable
                    false, //hasLeftSeparator
                    false, //hasRightSeparator
                    MenuItemPosition.InnerLeft, //menuPosition
                    MenuItemCellType.CenterCell, // cellType
                    new StringValueWrapper("menuBarHomeItemHoverAlt(false)"), //onMouseOut
                    new StringValueWrapper("menuBarHomeItemHoverAlt(true)"), //onMouseOver
                    new List<MVCViewElement> { homeMenuItemAnchor }); //viewElements

                // The left edge is highlighted together with home so that the highlight reaches
                // the bar's left border.
                _leftEdge.IsSelected = _home.IsSelected;

                //Notification Widget
                if (_widget.NotificationWidget != null)
                {
                    _notification = CreateMenuItem(
                        null, //menuItem
                        null, //selected
                        false, //isHoverable
                        false, //hasLeftSeparator
                        false, //hasRightSeparator
                        MenuItemPosition.InnerLeft, //menuPosition
                        MenuItemCellType.NotificationCell, //cellType
                        null, //onMouseOut,
                        null, //onMouseOver,
                        new List<MVCViewElement> { _widget.NotificationWidget }); //viewElements

                    // The notification cell takes home's selection so that the highlighted block
                    // covers both cells.
                    _notification.IsSelected = _home.IsSelected;

                    // The early return skips the fixed home width, so the 180 width applies only
                    // when there is no notification cell.
                    return;
                }

                // Without a notification cell, the home cell gets a fixed 180 width.
                _home.Width = new Unit(180);
            }
        }

        /// <summary>
        /// Initializes the list of menu items in the middle.
        /// </summary>
        /// <param name="selected">The reference for the selected menu item.</param>
        private void InitializeCenterArea(MenuBarItem selected)
        {
            _menuItems = new List<MVCViewMainMenuItem>();

            // The flag is cleared after the first item is added, so only that item receives a left
            // separator.
            var firstItem = true;
            foreach (var menuBarItem in _widget.Items.FindAll(i => i.MenuItemType == MenuBarItemTypeEnum.Normal))
            {
                var anchor = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, menuBarItem);
                var menuItem = CreateMenuItem(
                    menuBarItem, //menuItem
                    selected, //selected
                    true, //isHoverable
                    firstItem, //hasLeftSeparator
                    true, //hasRightSeparator
                    MenuItemPosition.InnerCenter, //menuPosition
                    MenuItemCellType.CenterCell, //cellType
                    null, //onMouseOut
                    null, //onMouseOver
                    new List<MVCViewElement> { anchor }); //viewElements

                _menuItems.Add(menuItem);

                if (firstItem)
                {
                    firstItem = false;
                }
            }
        }

        /// <summary>
        /// Initializes the right area for the menu widget.
        /// Contains the administration item, the more options item and the global search.
        /// </summary>
        /// <param name="selected">The reference for the selected menu item.</param>
        private void InitializeRightArea(MenuBarItem selected)
        {
            _moreOptions = null;
            _adminMode = null;
            var moreOptions = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Options);
            if (moreOptions != null)
            {
                var optionsAnchor = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, moreOptions);

                // The options icon comes from the skin, unlike the spacers, which come from the
                // content images.
                var imgOptions = new MVCViewImage
                {
                    Source = new StringValueWrapper(_widget.Controller.GenerateSkinUrl(@"Images\more_options.png"))
                };
                imgOptions.Controller = _widget.Controller;
                imgOptions.Attributes.Add("style", "cursor:pointer");

                _moreOptions = CreateMenuItem(
                    moreOptions, //menuItem
                    selected, //selected
                    true, //isHoverable
                    true, //hasLeftSeparator
                    false, //hasRightSeparator
                    MenuItemPosition.InnerRight, //menuPosition
                    MenuItemCellType.CenterCell, //cellType
                    null, //onMouseOut
                    null, //onMouseOver
                    new List<MVCViewElement> { optionsAnchor, imgOptions }); //viewElements

                // The administration item is looked up only when an Options item exists. Without
                // Options, no administration cell is rendered even if the item is defined.
                var administrationItem = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Administration);
                if (administrationItem != null)
                {
                    var administrationAnchor = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, administrationItem);

                    _adminMode = CreateMenuItem(
                        administrationItem, //menuItem
                        selected, //selected
                        true, //isHoverable
                        true, //hasLeftSeparator
                        false, //hasRightSeparator
                        MenuItemPosition.InnerRight, //menuPosition
                        MenuItemCellType.CenterCell, //cellType,
                        null, //onMouseOut
                        null, //onMouseOver
                        new List<MVCViewElement> { administrationAnchor }); //viewElements
                }
            }

            if (_widget.HasGlobalSearch)
            {
                var searchWidget = new MVCViewGlobalSearchWidget();
                searchWidget.Controller = _widget.Controller;

                _globalSearch = CreateMenuItem(
                    null, //menuItem
                    null, //selected
                    false, //isHoverable
                    false, //hasLeftSeparator
                    false, //hasRightSeparator
                    MenuItemPosition.InnerRight, //menuPosition
                    MenuItemCellType.SearchCell, //cellType
                    null, //onMouseOut
                    null, //onMouseOver
                    new List<MVCViewElement> { searchWidget }); //viewElements
            }
            else
            {
                // With no global search, a hidden 150px-wide image takes its place so that the
                // right area keeps about the same width.
                var searchPlaceholder = new MVCViewImage { Source = new StringValueWrapper(_widget.Controller.GenerateContentUrl(@"Images\px.gif")) };
                searchPlaceholder.Attributes.Add("style", "visibility:hidden;cursor:default");
                searchPlaceholder.Attributes.Add("width", "150");
                searchPlaceholder.Attributes.Add("height", "1");

                _globalSearch = CreateMenuItem(
                    null, //menuItem
                    null, //selected
                    false, //isHoverable
                    false, //hasLeftSeparator
                    false, //hasRightSeparator
                    MenuItemPosition.InnerRight, //menuPosition
                    MenuItemCellType.CenterCell, //cellType
                    null, //onMouseOut
                    null, //onMouseOver
                    new List<MVCViewElement> { searchPlaceholder }); //viewElements
            }

            // The right edge is a hidden 10px spacer that mirrors the left edge cell.
            var rightEdge = new MVCViewImage { Source = new StringValueWrapper(_widget.Controller.GenerateContentUrl(@"Images\px.gif")) };
            rightEdge.Attributes.Add("style", "visibility:hidden");
            rightEdge.Attributes.Add("width", "10");
            rightEdge.Attributes.Add("height", "1");

            _rightEdge = CreateMenuItem(
                null, //menuItem
                null, //selected
                false, //isHoverable
                false, //hasLeftSeparator
                false, //hasRightSeparator
                MenuItemPosition.RightEdge, //menuPosition
                MenuItemCellType.EdgeCell, //cellType,
                null, //onMouseOut
                null, //onMouseOver
                new List<MVCViewElement> { rightEdge }); //viewElements
        }

        /// <summary>
        /// Writes the left area in the HTML.
        /// </summary>
        private void WriteLeftArea()
        {
            // The left edge is always created in InitializeLeftArea, so it is rendered
            // unconditionally.
            _leftEdge.Render(_writer);

            if (_home != null)
            {
                _home.Render(_writer);
            }

            if (_notification != null)
            {
                _notification.Render(_writer);
            }
        }

        /// <summary>
        /// Writes the center area in the HTML.
        /// </summary>
        private void WriteCenterArea()
        {
            // With no Normal items, only the filler cell below is written.
            if (_menuItems.Count > 0)
            {
                // At most five items are shown inline. The rest go into the drop-down built by
                // GenerateExtraItems.
                var visibleItems = _menuItems.Take(5);
                foreach (var menuItem in visibleItems)
                {
                    menuItem.Render(_writer);
                }

                // The drop-down is built only when there are six or more items, for example 7
                // items give 5 cells plus one select holding 2 entries.
                if (_menuItems.Count > 5)
                {
                    //We render the extra items only if we have to
                    var extraItem = GenerateExtraItems();
                    // The relative position gives the drop-down a positioning context.
                    extraItem.Attributes.Add("style", "position:relative");
                    extraItem.Render(_writer);
                }
            }

            // The 100% width filler cell takes up the remaining space and pushes the right area to
            // the right edge of the bar.
            _writer.Write(
                    "<td style=\"width:100%\" class=\"MenuBackgroundAlt \">&nbsp;</td>");
        }

        /// <summary>
        /// Generates the extra items that exceed the maximum number of items that can be displayed.
        /// If more than five menu items are given this method will create a select menu containing only the Menu items.
        /// </summary>
        /// <returns>The cell with the extra items.</returns>
        private MVCViewMainMenuItem GenerateExtraItems()
        {
            // This relies on _menuItems having been built from the same Normal filter in the same
            // order, so that index i in both sequences refers to the same entry. The skip count
            // must match the Take(5) in WriteCenterArea. For example, with 8 Normal items, indexes
            // 0..2 here are items 6..8.
            var hiddenItems = _menuItems.Skip(5).ToList();
            var normalItems = _widget.Items.Where(item => item.MenuItemType == MenuBarItemTypeEnum.Normal).Skip(5);

            var stringValues = new StringValueNodeCollection();

            //We get the labels of the menu bar items
            stringValues.AddChildValueNode(normalItems.Select(item=>item.Label.Value).ToArray());

            // Both dictionaries are keyed by label. When labels repeat, only the first item with
            // that label is kept, so every option with that label links to the first item's URL
            // and uses its selection state.
            var itemsDict = new Dictionary<string, MenuBarItem>();
            var itemsMenuDict = new Dictionary<string, MVCViewMainMenuItem>();

            MenuBarItem selectedItem = null;
            for (int i = 0; i < normalItems.Count(); i++)
            {
                if (!itemsDict.ContainsKey(normalItems.ElementAt(i).Label.Value))
                {
                    itemsDict.Add(normalItems.ElementAt(i).Label.Value, normalItems.ElementAt(i));
                }

                var itemKey = normalItems.ElementAt(i).Label.Value;
                var itemMenu = hiddenItems.ElementAt(i);

                if (!itemsMenuDict.ContainsKey(itemKey))
                {
                    itemsMenuDict.Add(itemKey, itemMenu);
                }

                // If more than one hidden item is selected, the last one in the loop wins.
                if (itemMenu.IsSelected)
                {
                    selectedItem = itemsDict[itemKey];
                }
            }

            var itemsSelect = new MVCViewSelect
            {
                Controller = _widget.Controller,
                AddDefaultOption = selectedItem == null,
                Id = "extraItems",
                Name = "extraItems",
                CssClass = "round_sb",
                ParentElement = _widget,
                ItemCreator =
                    new MVCViewOptionPrimitiveValueNodeCollectionCreator<StringValueNode, string>(
                        stringValues, item => new MVCViewOption
                        {
                            Text = item,
                            Value = new StringValueWrapper(MVCViewMainMenuWidget.CreateUrlFromMenuItem(_widget.Controller, itemsDict[(string)item])),
                            Selected = itemsMenuDict[(string)item].IsSelected
                        })
            };

            // The script enhances the select through the jQuery sb plugin by matching its Name. It
            // anchors the drop-down to the grandparent of the closest div, so Name must stay in
            // step with the rendered markup.
            itemsSelect.Instructions.Add(new MVCViewLiteralElement
            {
                Content =
                        "<script type=\"text/javascript\"> $(\"[name=" + itemsSelect.Name + "]\").sb({ fixedwidth: true, ddCtx: function () { return $(this).closest(\"div\").parent(); } }); </script>"
            });

            // Choosing an option navigates to its value, which is the item's URL built by
            // CreateUrlFromMenuItem.
            itemsSelect.OnChange.Add(new MVCViewElementJavascriptTrigger
            {
                Javascript =
                        "window.location.href = $('#" + itemsSelect.Id + "').val()"
            });

            var elements = new List<MVCViewElement> { itemsSelect };
            // The selected hidden item, or null, is passed as both the item and the selection. The
            // cell is therefore highlighted only when a hidden item is the current one.
            return CreateMenuItem(
                selectedItem, //menuItem
                selectedItem, //selected
                false, //isHoverable
                false, //hasLeftSeparator
                true, //hasRightSeparator
                MenuItemPosition.InnerCenter, //menuPosition
                MenuItemCellType.SelectCell, //cellType
                null, //onMouseOut
                null, //onMouseOver
                elements); //viewElements
        }

        /// <summary>
        /// Writes the right area in the HTML.
        /// </summary>
        private void WriteRightArea()
        {
            // Administration is written before Options, even though it is initialized after it.
            if (_adminMode != null)
            {
                _adminMode.Render(_writer);
            }

            if (_moreOptions != null)
            {
                _moreOptions.Render(_writer);
            }

            // A hidden 6px spacer is always written between the options cells and the search cell.
            var spacer = new MVCViewImage { Source = new StringValueWrapper(_widget.Controller.GenerateContentUrl(@"Images\px.gif")) };
            spacer.Attributes.Add("style", "visibility:hidden");
            spacer.Attributes.Add("width", "6");
            spacer.Attributes.Add("height", "1");

            _writer.Write("<td class=\"MenuBackgroundAlt \">");
            spacer.Render(_writer);
            _writer.Write("</td>");

            if (_globalSearch != null)
            {
                _globalSearch.Render(_writer);
            }

            // The right edge is always written last. InitializeRightArea always sets it, so it is
            // never null here.
            _rightEdge.Render(_writer);
        }

        /// <summary>
        /// Writes the children in the HTML.
        /// </summary>
        private void WriteChildren()
        {
            // The order of the areas is the order of the cells from left to right.
            WriteLeftArea();
            WriteCenterArea();
            WriteRightArea();
        }
    }
}
