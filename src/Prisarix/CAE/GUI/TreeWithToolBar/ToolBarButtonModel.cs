/*
 * Holds a toolbar button's automation id, image enum value, tooltip and command, all fixed by the
 * constructor.
 */
using System;
using System.Windows.Input;

namespace Prisarix.CAE.GUI.TreeWithToolBar
{
    public sealed class ToolBarButtonModel
    {
        public ToolBarButtonModel(string automationId, Enum image, string toolTip, ICommand command)
        {
            AutomationId = automationId;
            Image = image;
            ToolTip = toolTip;
            Command = command;
        }

        public string AutomationId { get; }
        public Enum Image { get; }
        public string ToolTip { get; }
        public ICommand Command { get; }
    }
}
