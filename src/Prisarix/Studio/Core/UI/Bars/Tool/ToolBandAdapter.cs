/*
 * Wraps a bar description as a WPF tool band placed in the parent bar's ToolBarTray, and gives
 * each command on it a ToolButtonAdapter. Create needs the parent's control to exist first; it
 * builds the band, adds it to the tray, then creates the child controls.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;

namespace Prisarix.Studio.Core.UI.Bars.Tool
{
    sealed class ToolBandAdapter: BarAdapter
    {
        /// <summary>
        /// Kept out of serialization; Create assigns it again each time it runs.
        /// </summary>
        [NonSerialized]
        private ToolBar _control;

        public override ICommandControl CreateControl(string name, ICommand command)
        {
            return new ToolButtonAdapter(this, name, command);
        }

        public override void Create()
        {
            // The parent bar's control must be a ToolBarTray; otherwise the guard throws.
            var tray = Parent.Control as ToolBarTray;
            Guard.ThrowIf.Variable.IsNull(tray, @"tray");
            _control = new ToolBand();
            Control = _control;
            tray.ToolBars.Add(_control);
            // Child controls are created in ascending Index order, which sets their order on the
            // band.
            foreach(var control in Controls.Cast<ICommandControl>().OrderBy(control => control.Index))
            {
                control.Create();
            }
        }

        /// <summary>
        /// This constructor sets no parent, so Parent must be supplied some other way before Create
        /// is called.
        /// </summary>
        public ToolBandAdapter(BarAttribute cba)
            : base(cba)
        {
        }

        internal ToolBandAdapter(BarAttribute attribute, ICommandBar parent)
            : base(attribute, parent)
        {
            // The base constructor has already run when these checks throw.
            Guard.ThrowIf.Argument.IsNull(attribute, nameof(attribute));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        }
    }
}
