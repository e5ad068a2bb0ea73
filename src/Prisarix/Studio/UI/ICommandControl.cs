using System.Drawing;
using Prisarix.Studio.Core;

namespace Prisarix.Studio.UI
{
    /// <summary>
    /// A control of a command bar (a menu item, a toolbar button, a docked pane) bound to a
    /// command.
    /// </summary>
    public interface ICommandControl
    {
        /// <summary>
        /// The bar that holds the control.
        /// </summary>
        ICommandBar Parent { get; }

        /// <summary>
        /// The UI element that the control wraps, once created.
        /// </summary>
        object Control { get; set; }

        /// <summary>
        /// The UI element that hosts the control.
        /// </summary>
        object ParentControl { set; }

        /// <summary>
        /// The command run by the control.
        /// </summary>
        ICommand Command { get; set; }

        string Name { get; set; }

        string Text { get; set; }

        /// <summary>
        /// Position of the control among its siblings.
        /// </summary>
        int Index { get; set; }

        Image Icon { get; set; }

        bool Visible { get; set; }

        bool Enabled { get; set; }

        Point Location { get; set; }

        Size Size { get; set; }

        /// <summary>
        /// Makes the UI element of the control.
        /// </summary>
        void Create();

        /// <summary>
        /// Runs the command of the control.
        /// </summary>
        void Execute();

        void Show();

        void Hide();
    }
}
