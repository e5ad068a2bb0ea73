namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Список возможных состояний можно найти ссылаясь на DockContent.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// Перетаскиваемый объект находится вне <see cref="DockPanel"/>.
        /// </summary>
        Floating = 0,
        /// <summary>
        /// Перетаскиваемый объект находится вонутре <see cref="DockPanel"/> у верхней границы.
        /// </summary>
        DockTop = 1,
        /// <summary>
        /// Перетаскиваемый объект находится вонутре <see cref="DockPanel"/> у нижней границы.
        /// </summary>
        DockBottom = 2,
        /// <summary>
        /// Перетаскиваемый объект находится вонутре <see cref="DockPanel"/> у левой границы.
        /// </summary>
        DockLeft = 3,
        /// <summary>
        /// Перетаскиваемый объект находится вонутре <see cref="DockPanel"/> у правой границы.
        /// </summary>
        DockRight = 4,
        /// <summary>
        /// A bar that the user may dock anywhere; it starts at the right edge.
        /// </summary>
        Dockable = DockRight
    }
}
