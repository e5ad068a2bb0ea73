using Prisarix.Studio.Core;

namespace Prisarix.Studio.UI
{
    /// <summary>
    /// A command bar (the main menu, a toolbar, a docked pane): a control that holds controls and
    /// child bars.
    /// </summary>
    public interface ICommandBar : ICommandControl
    {
        /// <summary>
        /// Child bars.
        /// </summary>
        IBars Childs { get; }

        /// <summary>
        /// Controls of the bar.
        /// </summary>
        IControls Controls { get; }

        /// <summary>
        /// Makes a control of the bar for the command.
        /// </summary>
        ICommandControl CreateControl(string name, ICommand command);

        /// <summary>
        /// Removes a control from the bar.
        /// </summary>
        void RemoveControl(ICommandControl control);

        /// <summary>
        /// Shows the context menu of the bar.
        /// </summary>
        void ShowContextMenu();
    }
}
