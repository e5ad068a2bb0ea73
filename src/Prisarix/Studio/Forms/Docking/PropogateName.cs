namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Список названий свойств, которые могут быть распространены от владельца DockContent <see cref="DockWindow"/> или <see cref="DockContent"/> вниз по дереву DockPanel.
    /// </summary>
    public enum PropogateName
    {
        BackColor,
        ActiveColor,
        ActiveTextColor,
        InactiveTextColor,
        /// <summary>
        /// ResizeBarColor and ResizeBarVector correspond to the IResizeSource properties with the
        /// same names.
        /// </summary>
        ResizeBarColor,
        ResizeBarVector,
        CaptionFont,
        TabControlFont,
        ZoneMinMax,
        PlainTabBorder
    }
}
