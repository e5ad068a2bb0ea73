using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Drawing;

namespace Prisarix.Studio.UI.Bars
{
    /// <summary>
    /// Represents the control.
    /// </summary>
    internal abstract class ControlAdapter : ICommandControl
    {
        internal ControlAdapter(ICommandBar parent, string name, ICommand command)
        {
            // The control adds itself to the parent's list, so the parent's Controls must be a
            // ControlList or the cast throws.
            Parent = parent;

            _Command = command;
            _Name = name;

            ((ControlList)parent.Controls).Add(this);
        }


        #region ICommandControl Members

        /// <summary>
        /// Gets or sets the parent object.
        /// </summary>
        public abstract object ParentControl { set; }

        /// <summary>
        /// Returns or sets the control visibility.
        /// </summary>
        public abstract bool Visible { get; set; }

        /// <summary>
        /// Returns or sets the control state.
        /// </summary>
        public abstract bool Enabled { get; set; }

        /// <summary>
        /// Creates the control.
        /// </summary>
        public abstract void Create();

        /// <summary>
        /// Returns or sets the control location.
        /// </summary>
        public Point Location
        {
            get { return default; }
            set { }
        }

        /// <summary>
        /// Gets or sets the control size.
        /// </summary>
        public Size Size
        {
            get { return default; }
            set { }
        }

        /// <summary>
        /// Returns the parent control.
        /// </summary>
        public virtual ICommandBar Parent { get; }

        /// <summary>
        /// Returns or sets the command.
        /// </summary>
        public virtual Prisarix.Studio.Core.ICommand Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        /// <summary>
        /// Returns or sets a buttons framework object.
        /// </summary>
        public virtual object Control { get; set; }

        /// <summary>
        /// Returns or sets the control name.
        /// </summary>
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Returns or sets the control text.
        /// </summary>
        public virtual string Text { get; set; }

        /// <summary>
        /// Returns or sets the control index.
        /// </summary>
        public virtual int Index { get; set; }

        public virtual Image Icon { get; set; }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public virtual void Execute()
        {
            try
            {

                // A control with no command does nothing and raises no click.
                if (Command == null)
                {
                    return;
                }

                using CommandStart commandStart = new($@"Studio\{Name} [{Command.GetType().Name}]");

                // A command that needs to know its control is given this one before it runs.
                if (Command is global::Prisarix.Studio.Core.IControlCommand controlCommand)
                {
                    controlCommand.Control = this;
                }

                // The click is raised before the command runs.
                Prisarix.Studio.Core.Studio.Instance.Events.ControlEvents.RaiseClick(this, EventArgs.Empty);

                Prisarix.Studio.Core.Studio.Instance.ExecuteCommand(Command);
            }
            catch (Exception exception)
            {
                // Any failure, including from click handlers, is logged and not passed on to the
                // caller.
                ExceptionLogger.Log(exception);
            }
        }

        #endregion


        /// <summary>
        /// Shows the control.
        /// </summary>
        public virtual void Show() { }

        /// <summary>
        /// Hides the control.
        /// </summary>
        public virtual void Hide() { }

        /// <summary>
        /// This command.
        /// </summary>
        private ICommand _Command;

        /// <summary>
        /// The name of the control.
        /// </summary>
        private string _Name;
    }
}
