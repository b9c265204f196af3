/*
 * Renders the main menu bar for an MVCViewMainMenuWidget as nested HTML tables written straight to
 * the writer. RenderWidget first calls InitializeElements, which asks the widget for its items and
 * the selected one and stores the home, center, mode and exit cells in fields. WriteChildren then
 * emits those cells, showing at most five center items and folding the rest into a dropdown built
 * by GenerateExtraItems. After the cells it writes a right-hand block with the notification
 * widget, any extra elements and a global search box, then a script that makes each menu cell
 * clickable. The fields are reset on every call, so an instance holds only the state of its latest
 * render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.TreeModel.ValueNodes;
using Fenlalio.CommonLibrary.MvcLib.ViewElements;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using System.Web.UI.WebControls;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Triggers;

namespace Fenlalio.CommonLibrary.WidgetsLib
{
    /// <summary>
    /// A simple example implementation of a menu bar renderer. It is not high quality code, its
    /// purpose is merely to give a simple example .
    /// </summary>
    public class MenuWidgetRenderSimple: IMVCViewWidgetRenderer
    {
        private MVCViewMainMenuWidget _widget;

        private HtmlTextWriter _writer;

        private MVCViewMainMenuItemSimple _home;
        private List<MVCViewMainMenuItemSimple> _menuItems;
        private MVCViewMainMenuItemSimple _mode;
        private MVCViewMainMenuItemSimple _exit;
        
        public void RenderWidget(MVCViewWidget widget, HtmlTextWriter writer)
        {
            // The cast throws InvalidCastException for any other widget type. The widget and
            // writer are kept in fields because the helper methods below read them instead of
            // taking parameters.
            _widget = (MVCViewMainMenuWidget)widget;
            _writer = writer;

            // Initialize UI components
            InitializeElements();

            // InitializeElements must run before WriteChildren, which reads the fields it fills.
            // The outer table has one row: the menu cells, then a final td holding a two-row
            // table. Its first row holds a full-width spacer and the notification/extra block, and
            // its second row holds a background cell and the search box.
            _writer.Write(@"<table cellspacing=""0"" cellpadding=""0"" border=""0"" class=""MainMenuBarContainer TextRules4 """);
            _writer.Write("><tr>");
            WriteChildren();
            _writer.Write(@"<td><table style=""width:100%"" cellspacing=""0"" cellpadding=""0"" border=""0""><tr>");
            
            _writer.Write(@"<td style=""width:100%"">&nbsp;</td><td>");

            // This branch sets up the extraItems and the notification drop down
            bool extraItemsExist = _widget.ExtraElements != null && _widget.ExtraElements.Count > 0;
            // The same condition guards four separate steps. With extra elements, the notification
            // widget and the extra elements sit in the two cells of a 220px wrapper table. Without
            // them, the notification widget is written directly into the cell and no wrapper is
            // opened or closed.
            if (extraItemsExist)
            {
                _writer.Write(@"<table width=""220px"" cellspacing=""0"" cellpadding=""0"" border=""0""><tr><td>");
            }

            if (_widget.NotificationWidget != null)
            {
                _widget.NotificationWidget.Render(_writer);
            }

            if (extraItemsExist)
            {
                _writer.Write("</td><td>");
            }

            if (extraItemsExist)
            {
                _writer.Write(@"<table cellspacing=""0"" cellpadding=""0"" border=""0""><tr>");
                foreach (MVCViewElement el in _widget.ExtraElements)
                {
                    _writer.Write(@"<td>");
                    // Uses the writer parameter, which is the same object stored in _writer.
                    el.Render(writer);
                    _writer.Write(@"</td>");
                }
                _writer.Write(@"</tr></table>");
            }

            if(extraItemsExist)
            {
                _writer.Write(@"</td></tr></table>");
            }

            _writer.Write(@"</td></tr><tr><td class=""MenuBackground "">&nbsp;</td><td class=""MenuBackground "">");

            // A new search widget is created on each render and shares the menu widget's
            // controller, which also builds the skin-relative icon URL.
            MVCViewGlobalSearchWidget globalSearch = new MVCViewGlobalSearchWidget();
            globalSearch.Controller = _widget.Controller;
            globalSearch.GlobalSearchIconImagePath = _widget.Controller.GenerateSkinUrl(@"Images\search.png");
            globalSearch.Render(_writer);
            
            _writer.Write(@"</td></tr></table></td>");
            _writer.Write(@"</tr></table>");

            


            // For every MenuItemCell div, the script gives its parent td a pointer cursor and a
            // click handler that navigates to the href of the first anchor inside. A cell with no
            // anchor does nothing on click. The selection runs when the script is reached, so it
            // affects only cells already in the page at that point.
            writer.Write(@"<script type=""text/javascript""> $('.MenuItemCell').each( function(){ $(this).parent().css('cursor', 'pointer'); $(this).parent().click( function() { var url = $(this).find('a').attr('href'); if(url != undefined) document.location.href = url; } )} ); </script>");
        }

        /// <summary>
        /// Initializes components required for rendering
        /// </summary>
        private void InitializeElements()
        {
            // Initialize the filtered items
            MenuBarItem selected = _widget.InitializeItems();
            
            // The item returned by InitializeItems is passed to every area, so each cell can
            // compare itself against it.
            InitializeLeftArea(selected);
            InitializeCenterArea(selected);
            InitializeRightArea(selected);
        }

        /// <summary>
        /// IsSelected is true only when both items are non-null and Equals reports a match; a null
        /// menuItem yields a null ScreenCode.
        /// </summary>
        private MVCViewMainMenuItemSimple CreateMenuItem(MenuBarItem menuItem, MenuBarItem selected, bool isHoverable, bool hasLeftSeparator, bool hasRightSeparator, MenuItemPosition menuPosition, MenuItemCellType cellType, StringValueWrapper onMouseOut, StringValueWrapper onMouseOver, List<MVCViewElement> viewElements)
        {
            return new MVCViewMainMenuItemSimple()
            {
                IsSelected = menuItem != null && selected != null ? menuItem.Equals(selected) : false,
                IsHoverable = isHoverable,
                HasLeftSeparator = hasLeftSeparator,
                HasRightSeparator = hasRightSeparator,
                ScreenCode = menuItem?.ScreenCode,
                MenuPosition = menuPosition,
                MenuCellType = cellType,
                elements = viewElements,
                Controller = _widget.Controller
            };
        }

        /// <summary>
        /// Initializes the Elements in the left area by filtering the menu items found in
        /// the Widget and adding markup to these. 
        /// </summary>
        private void InitializeLeftArea(MenuBarItem selected)
        {
            _home = null;
            // Only the first item of type Left becomes the home cell, and it gets a left separator
            // only.
            MenuBarItem homeMenuItem = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Left);

            if (homeMenuItem != null)
            {
                
                MVCViewLink homeLink = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, homeMenuItem);
                // Overrides the Home link in VAT so that it always goes to the public site. If no public
                // link is available the default link is kept.
                if (_widget.Controller.ControllerType  == ControllerType.VAT)
                {
                    string publicMenuUrl = MVCViewMainMenuWidget.ChangePublicMenuLink(_widget.Controller, _widget.Controller.CurrentUserContext.OriginalSkinCode);
                    if (!string.IsNullOrEmpty(publicMenuUrl))
                    {
                        homeLink.Href = new StringValueWrapper(publicMenuUrl);
                    }
                }
                _home = CreateMenuItem(homeMenuItem, selected, true, true, false, MenuItemPosition.Left,
                    MenuItemCellType.MenuLink, null, null, new List<MVCViewElement>() { homeLink });
            }
        }

        /// <summary>
        /// Initializes the Elements in the center area by filtering the menu items found in
        /// the Widget and adding markup to these. 
        /// </summary>
        private void InitializeCenterArea(MenuBarItem selected)
        {
            // Rebuilt on each render so that cells from an earlier call do not accumulate.
            _menuItems = new List<MVCViewMainMenuItemSimple>();

            bool isFirst = true;
            // Order follows the widget's Items list; GenerateExtraItems relies on this same order
            // to pair these cells with their MenuBarItems by position.
            foreach (MenuBarItem item in _widget.Items.FindAll(i => i.MenuItemType == MenuBarItemTypeEnum.Center))
            {
                MVCViewLink link = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, item);

                if (_widget.Controller.ControllerType == ControllerType.VAT)
                {
                    // In VAT mode the page, skin and AuthorityVat values of the current request
                    // are carried onto each center link. The first value present is joined with ?
                    // and the rest with &. Example: page=3 and AuthorityVat=x with no skin give
                    // "?page=3&AuthorityVat=x", and no values leave the href unchanged.
                    string queryString = "";
                    string pageParam = MVCViewMainMenuWidget.GetQueryStringFromControllerRequest(_widget.Controller, "page");
                    string skinCodeParam = MVCViewMainMenuWidget.GetQueryStringFromControllerRequest(_widget.Controller, "skin");
                    string authorityVatSkinCode = MVCViewMainMenuWidget.GetQueryStringFromControllerRequest(_widget.Controller, "AuthorityVat");
                    if (!String.IsNullOrEmpty(pageParam))
                    {
                        queryString = "?page=" + pageParam;
                    }
                    if (!String.IsNullOrEmpty(skinCodeParam)) {
                        if (queryString == "")
                        {
                            queryString = "?skin=" + skinCodeParam;
                        }
                        else
                        {
                            queryString = queryString + "&skin=" + skinCodeParam;
                        }
                    }
                    if (!String.IsNullOrEmpty(authorityVatSkinCode))
                    {
                        if (queryString == "")
                        {
                            queryString = "?AuthorityVat=" + authorityVatSkinCode;
                        }
                        else
                        {
                            queryString = queryString + "&AuthorityVat=" + authorityVatSkinCode;
                        }
                    }
                    link.Href = new StringValueWrapper(link.Href + queryString);
                }

                // Only the first center cell gets a left separator, while every center cell gets a
                // right one, so consecutive center cells have exactly one separator between them.
                MVCViewMainMenuItemSimple menuItem = CreateMenuItem(item, selected, true, isFirst, true, MenuItemPosition.Center, MenuItemCellType.MenuLink, null, null, new List<MVCViewElement>() { link });
                _menuItems.Add(menuItem);
                if (isFirst)
                {
                    isFirst = false;
                }
            }
        }

        /// <summary>
        /// Initializes the Elements in the right area by filtering the menu items found in
        /// the Widget and adding markup to these. 
        /// </summary>
        private void InitializeRightArea(MenuBarItem selected)
        {
            // The exit cell is rendered last, after the mode cell.
            _exit = null;
            _mode = null;
            // The exit cell uses the first Right item with a right separator, and the mode cell
            // uses the first Mode item with a left separator. Both use the Right position and so
            // get MenuBackground styling.
            MenuBarItem exitMenuItem = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Right);
            if (exitMenuItem != null)
            {
                MVCViewLink exitLink = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, exitMenuItem);
                _exit = CreateMenuItem(exitMenuItem, selected, true, false, true, MenuItemPosition.Right,
                    MenuItemCellType.MenuLink, null, null, new List<MVCViewElement>() { exitLink });
            }

            MenuBarItem modeMenuItem = _widget.Items.Find(i => i.MenuItemType == MenuBarItemTypeEnum.Mode);
            if (modeMenuItem != null)
            {
                MVCViewLink modeLink = MVCViewMainMenuWidget.CreateMenuLink(_widget.Controller, modeMenuItem);
                _mode = CreateMenuItem(modeMenuItem, selected, true, true, false, MenuItemPosition.Right,
                    MenuItemCellType.MenuLink, null, null, new List<MVCViewElement>() { modeLink });
            }
        }

        /// <summary>
        /// Writes all the children static menu items.
        /// </summary>
        private void WriteChildren()
        {
            if (_home != null){
                _home.Render(_writer);
            }

            if (_menuItems.Count > 0){
                // Example: with seven center items, the first five are rendered as cells and the
                // last two become options of a single dropdown cell. That cell is placed after the
                // five, before the mode and exit cells.
                IEnumerable<MVCViewMainMenuItemSimple> visibleMenuItems = _menuItems.Take(5);
                foreach (MVCViewMainMenuItemSimple item in visibleMenuItems){
                    item.Render(_writer);
                }
                // Check if the items exceed the visible limit
                if (_menuItems.Count > 5){
                    MVCViewMainMenuItemSimple extraItems = GenerateExtraItems();
                    extraItems.Render(_writer);
                }
            }

            if (_mode != null){
                _mode.Render(_writer);
            }

            if (_exit != null){
                _exit.Render(_writer);
            }
             
        }

        /// <summary>
        /// Handles the logic to ensure that the menu items in the drop down have markup generated from MVCViewLink and
        /// the logic to determine if any item in the drop down is currently selected.
        /// </summary>
        private MVCViewMainMenuItemSimple GenerateExtraItems(){
            // hiddenItems and items are both the center items after the first five, taken in the
            // same order, so index i of one matches index i of the other.
            List<MVCViewMainMenuItemSimple> hiddenItems = _menuItems.Skip(5).ToList();
            IEnumerable<MenuBarItem> items = _widget.Items.Where(item => item.MenuItemType == MenuBarItemTypeEnum.Center).Skip(5);
            StringValueNodeCollection stringValues = new StringValueNodeCollection();
            stringValues.AddChildValueNode(items.Select(item => item.Label.Value).ToArray());
            

            Dictionary<string, MenuBarItem> itemsDict = new Dictionary<string, MenuBarItem>();
            Dictionary<string, MVCViewMainMenuItemSimple> itemsMenuDict = new Dictionary<string, MVCViewMainMenuItemSimple>();
            // Labels are the dictionary keys, so two overflow items with the same label make Add
            // throw ArgumentException.
            foreach (MenuBarItem item in items)
            {
                itemsDict.Add(item.Label.Value, item);
            }

            MenuBarItem selected = null;
            // Builds the label-to-cell map and finds the MenuBarItem whose cell was marked
            // selected; if none is, selected stays null.
            for (int i=0; i < items.Count(); i++)
            {
                string key = itemsDict.ElementAt(i).Key;
                MVCViewMainMenuItemSimple value = hiddenItems.ElementAt(i);
                itemsMenuDict.Add(key, value);
                if (value.IsSelected) { selected = itemsDict[key];  }
            }

            // Each option shows a label and carries the item's URL as its value. The default
            // option is added only when no overflow item is selected; otherwise the selected
            // item's option is pre-selected.
            MVCViewSelect select = new MVCViewSelect()
            {
                Controller = _widget.Controller,
                AddDefaultOption = selected == null,
                Id = "extraItems",
                Name = "extraItems",
                CssClass = "round_sb",
                ParentElement = _widget,
                ItemCreator = new MVCViewOptionPrimitiveValueNodeCollectionCreator<StringValueNode,string>(
                    stringValues,
                    item => new MVCViewOption()
                    {
                        Text = item,
                        Value = new StringValueWrapper(
                            MVCViewMainMenuWidget.CreateUrlFromMenuItem(_widget.Controller, itemsDict[(string)item])
                                ),
                        Selected = itemsMenuDict[(string)item].IsSelected
                    }
               ),
            };
            // Calls the jQuery sb plugin on the element with this name, with its dropdown context
            // set to the nearest enclosing div written by the menu cell.
            select.Instructions.Add(new MVCViewLiteralElement()
            {
                Content = @"<script type=""text/javascript""> $(""[name=" + select.Name + @"]"").sb({ fixedwidth: true, ddCtx: function () { return $(this).closest(""div""); } }); </script>"
            });
            // Changing the selection navigates to the chosen option's value, which is the item's
            // URL.
            select.OnChange.Add(new MVCViewElementJavascriptTrigger()
            {
                Javascript = @"window.location.href = $('#" + select.Id + @"').val()"
            });
            List<MVCViewElement> elements = new List<MVCViewElement>() { select };

            // Passing selected twice makes the dropdown cell selected exactly when one of its
            // items is selected. The cell is not hoverable and has a right separator, and the
            // Select cell type adds the ExtraItems class and the relative-position style.
            return CreateMenuItem(selected, selected, false, false, true,
                MenuItemPosition.Center, MenuItemCellType.Select, null, null, elements);
        }

    }


}
