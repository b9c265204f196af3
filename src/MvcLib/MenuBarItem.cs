using Fenlalio.CommonLibrary.MvcLib.Expressions;

namespace Fenlalio.CommonLibrary.MvcLib
{
    /// <summary>
    /// One entry of the main menu: the screen it opens and its label.
    /// </summary>
    public class MenuBarItem
    {
        public MenuBarItemTypeEnum MenuItemType { get; set; }
        public string ScreenCode { get; set; }
        public StringValueWrapper Label { get; set; }
    }

    /// <summary>
    /// Where a renderer places an item. MenuWidgetRender reads Home, Normal, Options and
    /// Administration; MenuWidgetRenderSimple reads Left, Center, Right and Mode.
    /// </summary>
    public enum MenuBarItemTypeEnum
    {
        Home,
        Normal,
        Options,
        Administration,
        Left,
        Center,
        Right,
        Mode
    }
}
