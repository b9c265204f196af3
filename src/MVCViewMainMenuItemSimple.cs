/*
 * Renders one cell of the main menu bar as a td element whose CSS classes come from its position,
 * cell type, hover flag and selection state. The menu renderer sets the public fields and then
 * calls Render. WriteAttributes recomputes the class list on every render. WriteChildren wraps the
 * child elements in optional MenuItemCell and SelectedArrow divs, and RenderInternal places
 * separator cells on either side of the td, so the item must be rendered inside a table row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib;
using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.TreeModel.ValueNodes;
using Fenlalio.CommonLibrary.MvcLib.ViewElements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Triggers;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;

namespace Fenlalio.CommonLibrary.WidgetsLib
{
    public class MVCViewMainMenuItemSimple : MVCViewElement
    {

        /// <summary>
        /// Child elements rendered in order inside the cell; must be non-null, since WriteChildren
        /// iterates it without a check.
        /// </summary>
        public List<MVCViewElement> elements;
        /// <summary>
        /// Widget that generated this menu item
        /// </summary>
        public MVCViewWidget widget;

        public bool IsHoverable;
        public bool HasLeftSeparator;
        public bool HasRightSeparator;
        public MenuItemPosition MenuPosition;
        public MenuItemCellType MenuCellType;
        public string ScreenCode;
        public bool IsSelected = false;
        /// <summary>
        /// True only for the Left, Center and Right positions when the cell type is neither
        /// MenuLinkSimple nor Simple. For example, Center with MenuLink or Select gives true, while
        /// LeftEdge, RightEdge or a Simple cell give false. Only cells where this is true get the
        /// MenuItemCell wrapper div.
        /// </summary>
        private bool IsMenuItemCell
        {
            get
            {
                if (MenuPosition == MenuItemPosition.Left ||
                    MenuPosition == MenuItemPosition.Center ||
                    MenuPosition == MenuItemPosition.Right)
                {
                    return MenuCellType != MenuItemCellType.MenuLinkSimple && MenuCellType != MenuItemCellType.Simple;
                }

                return false;
            }
        }

        protected override string TagName { get { return "td"; } }

        /// <summary>
        /// Builds a space-separated class list in which each entry ends with a trailing space.
        /// Example: a Center, hoverable, unselected MenuLink gives "MenuItem MenuBackground
        /// Hoverable ". The same item when selected gives "MenuItem Selected ", because selection
        /// suppresses both MenuBackground and Hoverable.
        /// </summary>
        protected override string DefaultCssClass
        {
            get
            {
                StringBuilder b = new StringBuilder(@"MenuItem ");

                switch (MenuPosition)
                {
                    case MenuItemPosition.LeftEdge:
                        b.Append(@"LeftEdge ");
                        break;
                    case MenuItemPosition.RightEdge:
                        b.Append(@"RightEdge ");
                        break;
                    case MenuItemPosition.Left:
                    case MenuItemPosition.Center:
                    case MenuItemPosition.Right:
                        if (!IsSelected)
                            b.Append(@"MenuBackground ");
                        break;
                    default:
                        // Nothing to do
                        break;
                }

                if (IsHoverable && !IsSelected)
                {
                    b.Append(@"Hoverable ");
                }

                if (MenuCellType == MenuItemCellType.Select)
                {
                    b.Append(@"ExtraItems ");
                }

                if (IsSelected)
                {
                    b.Append(@"Selected ");
                }
                return b.ToString();
            }
        }

        public MVCViewMainMenuItemSimple(string sentenceCode = null) : base(sentenceCode)
        {
            
        }

        protected override void WriteAttributes(HtmlTextWriter writer)
        {
            // Overwrites CssClass on every render, so a class assigned from outside before
            // rendering is replaced by the computed list.
            CssClass = DefaultCssClass;
            base.WriteAttributes(writer);
        }

        protected override void WriteChildren(HtmlTextWriter writer)
        {
            bool isSelectedMenu = IsSelected;

            // This is the actual Cell that wraps the contents of the menu item 
            bool isMenuItemCell = IsMenuItemCell;
            if (isMenuItemCell)
            {
                writer.Write("<div class=\"MenuItemCell \"");

                // A Select cell never gets the width style; it gets a relative position instead,
                // so the dropdown is laid out inside the wrapper div. Other cells get a width
                // style only when Width is set.
                if (MenuCellType != MenuItemCellType.Select && !base.Width.IsEmpty)
                {
                    writer.Write(@" style=""text-align:left;width:");
                    writer.Write(base.Width.ToString());
                    writer.Write(@"""");
                }else if (MenuCellType == MenuItemCellType.Select)
                {
                    // A little hack to make the select menu stay inside the div
                    writer.Write(@" style=""position:relative; line-height:44px""");
                }

                writer.Write(">");
            }

            // Print the "selected arrow" if the menu is currently selected
            if (isSelectedMenu)
            {
                // The arrow div wraps all the children, so it is opened before the loop and closed
                // after it, both times guarded by the same captured flag.
                writer.Write("<div class=\"SelectedArrow\">");
            }

            foreach (MVCViewElement element in elements)
            {
                element.Render(writer);
            }

            // Close the div if the menu is currently selected
            if (isSelectedMenu)
            {
                writer.Write(@"</div>");
            }

            // Closing tags are written innermost first, matching the order in which the divs were
            // opened.
            if (isMenuItemCell)
            {
                writer.Write(@"</div>");
            }
        }

        /// <summary>
        /// Renders the menu item, surrounded by its separators where requested.
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderInternal(HtmlTextWriter writer)
        {
            // Separators are their own td cells written outside this item's td, so two adjacent
            // items that both request a separator on their shared side produce two separator
            // cells.
            if (HasLeftSeparator)
                RenderSeparator(writer);
            base.RenderInternal(writer);
            if (HasRightSeparator)
                RenderSeparator(writer);
        }
        /// <summary>
        /// This will render the separator for each menu item
        /// </summary>
        /// <param name="writer"></param>
        private void RenderSeparator(HtmlTextWriter writer)
        {
            writer.Write("<td class=\"MenuSeparator \"></td>");
        }
       
    }
}
