namespace Fenlalio.CommonLibrary.WidgetsLib
{
    /// <summary>
    /// Where a cell stands in the menu bar. MenuWidgetRender names the inner positions by the
    /// area they belong to (Home, Normal, Options, Anchor); those names are the same values.
    /// </summary>
    public enum MenuItemPosition
    {
        LeftEdge,
        InnerLeft,
        InnerCenter,
        InnerRight,
        RightEdge,
        Left,
        Center,
        Right,
        Home = InnerLeft,
        Normal = InnerCenter,
        Options = InnerRight,
        Anchor = RightEdge
    }

    /// <summary>
    /// What a cell of the menu bar holds. MenuWidgetRender names the types by their content
    /// (EdgeCell, NotificationCell, SearchCell, SelectCell); those names are the same values, and
    /// CenterCell is a plain link cell.
    /// </summary>
    public enum MenuItemCellType
    {
        Selector,
        NonSelectable,
        Selectable,
        Extra,
        CenterCell,
        MenuLink,
        Select,
        MenuLinkSimple,
        Simple,
        EdgeCell = Selector,
        NotificationCell = NonSelectable,
        SearchCell = Selectable,
        SelectCell = Extra
    }
}
