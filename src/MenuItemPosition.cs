namespace Fenlalio.CommonLibrary.WidgetsLib
{
    /// <summary>
    /// Where a cell stands in the menu bar.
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
        Right
    }

    /// <summary>
    /// What a cell of the menu bar holds. CenterCell is a plain link cell.
    /// </summary>
    public enum MenuItemCellType
    {
        EdgeCell,
        NotificationCell,
        SearchCell,
        SelectCell,
        CenterCell,
        MenuLink,
        Select,
        MenuLinkSimple,
        Simple
    }
}
