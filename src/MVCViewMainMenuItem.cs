/*
 * Renders one menu-bar cell as a td whose CSS classes come from its position, cell type, selection
 * and hover flags, with optional separator cells written beside it. RenderInternal surrounds the
 * base rendering with those separators, WriteAttributes sets the class and mouse handlers, and
 * WriteChildren writes the child elements inside optional wrapper divs. Reading DefaultCssClass
 * clears IsSelected for a selected LeftEdge edge cell or a selected InnerLeft notification cell,
 * so when the class is read changes what WriteChildren writes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Data.OleDb;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;

using Fenlalio.CommonLibrary.MvcLib.ViewElements;
using Fenlalio.CommonLibrary.MvcBase.ViewElements;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Widgets;

using Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements;

using Fenlalio.CommonLibrary.MvcLib.Controllers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcBase.ViewElements.Widgets;



namespace Fenlalio.CommonLibrary.WidgetsLib
{
  public class MVCViewMainMenuItem : MVCViewElement
  {
    private String separator;

    /// <summary>
    /// Rendered in order inside the cell, and must be non-null when the children are written,
    /// because the foreach would throw on null.
    /// </summary>
    public List<MVCViewElement> elements;
    public MVCViewWidget widget;
    public Boolean IsHoverable;
    public Boolean HasLeftSeparator;
    public Boolean HasRightSeparator;
    public MenuItemPosition MenuPosition;
    public MenuItemCellType MenuCellType;
    public String ScreenCode;
    public Boolean IsSelected;
    public StringValueWrapper OnMouseOver;
    public StringValueWrapper OnMouseOut;
    public bool IsPublicApplication;
    private Boolean IsMenuItemCell
    {
      get
      {
        // A cell counts only when it is in an inner position and is neither a notification nor a
        // search cell. Edge cells are always excluded.
        return (MenuPosition == MenuItemPosition.InnerCenter || MenuPosition == MenuItemPosition.InnerLeft || MenuPosition == MenuItemPosition.InnerRight) &&
           (MenuCellType != MenuItemCellType.NotificationCell && MenuCellType != MenuItemCellType.SearchCell);
      }
    }

    protected override String TagName
    {
      get { return "td"; }
    }

    protected override String DefaultCssClass
    {
      get
      {
        // Every result starts with MenuItemAlt and ends with a trailing space. For example, a
        // hoverable, unselected InnerCenter non-select cell yields "MenuItemAlt MenuBackgroundAlt
        // HoverableAlt ", while the same cell when selected yields "MenuItemAlt SelectedAlt ".
        StringBuilder sb = new StringBuilder("MenuItemAlt ");
        if (MenuCellType == MenuItemCellType.EdgeCell &&
           MenuPosition == MenuItemPosition.LeftEdge &&
           IsSelected)
        {
          sb.Append("SelectedLeftEdgeAlt ");
          // Clearing the flag makes a second read of this getter return a different class, and it
          // stops WriteChildren from adding the arrow wrapper.
          IsSelected = false;
          return sb.ToString();
        }

        if (MenuCellType == MenuItemCellType.NotificationCell &&
           MenuPosition == MenuItemPosition.InnerLeft &&
           IsSelected)
        {
          sb.Append("SelectedAlt ");
          IsSelected = false;
          return sb.ToString();
        }

        // Edge positions add their edge class even when selected, but inner positions get the
        // background class only when unselected.
        switch (MenuPosition)
        {
          case MenuItemPosition.LeftEdge:
            {
              sb.Append("LeftEdgeAlt ");
              break;
            }
          case MenuItemPosition.RightEdge:
            {
              sb.Append("RightEdgeAlt ");
              break;
            }

          case MenuItemPosition.InnerLeft:
          case MenuItemPosition.InnerRight:
          case MenuItemPosition.InnerCenter:
            {
              if (!IsSelected)
                sb.Append("MenuBackgroundAlt ");
              break;
            }
          default:
            break;
        }

        // Hover styling is left off selected cells.
        if (IsHoverable && !IsSelected)
          sb.Append("HoverableAlt ");

        if (MenuCellType == MenuItemCellType.SelectCell)
          sb.Append("ExtraItems ");

        if (IsSelected)
          sb.Append("SelectedAlt ");

        return sb.ToString();
      }
    }

    protected override void WriteAttributes(HtmlTextWriter writer)
    {
      // WriteChildren reads IsSelected after this getter may have cleared it, so the class must be
      // computed here, before the children are written. Otherwise a selected LeftEdge edge cell or
      // InnerLeft notification cell would also get the SelectedArrowAlt wrapper.
      CssClass = DefaultCssClass;
      base.WriteAttributes(writer);

      // The handler text is written unescaped, followed by a space inside the closing quote.
      if (OnMouseOut != null && OnMouseOut.HasValue)
        writer.Write(" onMouseOut=\"" + OnMouseOut.Value + " \"");

      if (OnMouseOver != null && OnMouseOver.HasValue)
        writer.Write(" onMouseOver=\"" + OnMouseOver.Value + " \"");
    }

    protected override void WriteChildren(HtmlTextWriter writer)
    {
      separator = Controller.GenerateSkinUrl("Images\\white_separator.png");

      // Read once, so that each opening div and its matching closing div are decided by the same
      // values.
      Boolean isSelected = IsSelected;
      Boolean isMenuItemCell = IsMenuItemCell;

      if (isSelected)
        writer.Write("<div class=\"SelectedArrowAlt\">");

      if (isMenuItemCell)
      {
        writer.Write("<div class=\"MenuItemCellAlt \"");

        // Width is applied only to non-select cells. Select cells get a fixed top padding instead.
        if (MenuCellType != MenuItemCellType.SelectCell)
        {
          if (!Width.IsEmpty)
          {
            writer.Write(" style=\"text-align:left;width:");
            writer.Write(Width.ToString());
            writer.Write("\"");
          }
        }
        else
          writer.Write(" style=\"padding-top:6px\"");

        writer.Write(">");
      }

      foreach (MVCViewElement elem in elements)
      {
        // This replaces any style the child already had. Cells that are neither menu item cells
        // nor search cells leave their children's styles unchanged.
        if (isMenuItemCell)
          elem.Attributes["style"] = "text-decoration:none";
        else
          if (MenuCellType == MenuItemCellType.SearchCell)
            elem.Attributes["style"] = "margin-top:6px";
        elem.Render(writer);
      }

      if (isMenuItemCell)
        writer.Write("</div>");

      if (isSelected)
        writer.Write("</div>");
    }
    protected override void RenderInternal(HtmlTextWriter writer)
    {
      // Separators are written as sibling td cells, outside this cell's own td.
      if (HasLeftSeparator == true)
        RenderSeparator(writer);

      base.RenderInternal(writer);

      if (HasRightSeparator == true)
        RenderSeparator(writer);
    }

    private void RenderSeparator(HtmlTextWriter writer)
    {
      writer.Write("<td class=\"MenuSeparatorAlt \">");
      // The non-breaking space gives the separator cell content.
      new MVCViewSpan(null) { Text = new StringValueWrapper("&nbsp;") }.Render(writer);
      writer.Write("</td>");
    }

    /// <summary>
    /// The sentenceCode argument defaults to null and is passed unchanged to the base element.
    /// </summary>
    public MVCViewMainMenuItem(String sentenceCode = null)
      : base(sentenceCode)
    {

    }

  }
}
