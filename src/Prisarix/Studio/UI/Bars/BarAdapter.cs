using Prisarix.Studio.Core;
using System;
using System.Drawing;
using System.Linq;

namespace Prisarix.Studio.UI.Bars
{
    /// <summary>
    /// Represents a bar.
    /// </summary>
    internal abstract class BarAdapter : ICommandBar
    {
        /// <summary>
        /// Returns the control for the given command.
        /// </summary>
        /// <param name="name">The control name</param>
        /// <param name="command">The command</param>
        /// <returns>The command control</returns>
        public abstract ICommandControl CreateControl(string name, ICommand command);

        /// <summary>
        /// Shows the context menu if it exists.
        /// </summary>
        public virtual void ShowContextMenu() { }


        /// <summary>
        /// Returns or sets the bar location.
        /// </summary>
        public virtual Point Location
        {
            get { return default; }
            set { }
        }

        /// <summary>
        /// Returns or sets the bar size.
        /// </summary>
        public virtual Size Size
        {
            get { return default; }
            set { }
        }

        /// <summary>
        /// Returns or sets the control name.
        /// </summary>
        public virtual string Name
        {
            get
            {
                // The name is read from the bar's attribute each time, so the setter has no
                // effect.
                Prisarix.Studio.Reflection.BarItem item = new(Attribute);

                return item.Name;
            }
            set { }
        }

        /// <summary>
        /// Returns the parent bar.
        /// </summary>
        public virtual ICommandBar Parent
        {
            get
            {
                // The parent is looked up once, by the name the attribute gives, and kept; a
                // parent passed to the constructor is never looked up.
                if (_Parent == null)
                {
                    Prisarix.Studio.Reflection.BarItem item = new(Attribute);

                    // The lookup yields null when no such bar is listed, and then it is tried
                    // again on the next read.
                    _Parent = Prisarix.Studio.Core.Studio.Instance.Bars[item.Parent];
                }

                return _Parent;
            }
        }

        /// <summary>
        /// Returns the collection of bars contained in.
        /// </summary>
        public virtual IBars Childs
        {
            get
            {
                // The child list is built once, from the bars registered at the time of the first
                // read; bars added later are not picked up.
                if (_Childs == null)
                {
                    _Childs = new();

                    foreach (ICommandBar barsItem in Prisarix.Studio.Core.Studio.Instance.Bars)
                    {
                        // Compared by reference, so only bars whose Parent is this very object
                        // count.
                        if (barsItem.Parent == this)
                        {
                            _Childs.Add(barsItem);
                        }
                    }
                }

                return _Childs;
            }
        }

        /// <summary>
        /// Returns the control list.
        /// </summary>
        public virtual IControls Controls { get { return _Controls; } }

        /// <summary>
        /// Returns or sets a buttons framework object.
        /// </summary>
        public virtual object Control { get; set; }

        /// <summary>
        /// Returns or sets the control text.
        /// </summary>
        public virtual string Text
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        /// <summary>
        /// Returns or sets the bar index.
        /// </summary>
        public virtual int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// Returns or sets the visibility of the bar.
        /// </summary>
        public virtual bool Visible { get; set; }

        /// <summary>
        /// Returns or sets the bar state.
        /// </summary>
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// Returns or sets the command.
        /// </summary>
        public virtual ICommand Command { get; set; }

        /// <summary>
        /// Returns or sets a button image.
        /// </summary>
        public virtual Image Icon { get; set; }

        /// <summary>
        /// Executes the command control.
        /// </summary>
        public virtual void Execute()
        {
            // The click is raised before the command runs, so handlers see it first. Unlike
            // ControlAdapter.Execute, a null command is not skipped and exceptions are not caught.
            Prisarix.Studio.Core.Studio.Instance.Events.ControlEvents.RaiseClick(this, EventArgs.Empty);

            Prisarix.Studio.Core.Studio.Instance.ExecuteCommand(Command);
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        public virtual void Create()
        {
            // Child bars are created before this bar's own controls.
            foreach (ICommandBar bar in Childs)
            {
                bar.Create();
            }

            foreach (ICommandControl control in Controls)
            {
                control.Create();
            }
        }

        /// <summary>
        /// Shows the control.
        /// </summary>
        public virtual void Show() { }

        /// <summary>
        /// Hides the control.
        /// </summary>
        public virtual void Hide() { }

        /// <summary>
        /// Gets or sets the parent control object.
        /// Нельзя переопределять.
        /// </summary>
        public virtual object ParentControl
        {
            // Setting this hands the object to the parent bar's Control; reading Parent here may
            // look it up.
            set { Parent.Control = value; }
        }

        protected BarAdapter(Prisarix.Studio.Attributes.BarAttribute attribute)
        {
            // The name and caption come from the attribute, but the index is taken from the
            // attribute itself.
            Prisarix.Studio.Reflection.BarItem item = new(attribute);

            _Caption = item.Caption;
            _Index = attribute.Index;
            Attribute = attribute;
            _Controls = [];
        }

        protected BarAdapter(Prisarix.Studio.Attributes.BarAttribute attribute, ICommandBar parent) : this(attribute)
        {
            // These run after the chained constructor, which has already read the attribute.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(attribute, nameof(attribute));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            _Parent = parent;
        }

        #region ICommandBar Members

        /// <summary>
        /// Удаляет управляющий элемент из списка.
        /// </summary>
        /// <param name="control">Элемент управления.</param>
        public virtual void RemoveControl(ICommandControl control)
        {
            _Controls.Remove(control);
        }

        #endregion

        /// <summary>
        /// The parent bar.
        /// </summary>
        private ICommandBar _Parent;

        /// <summary>
        /// The list of bars contained in.
        /// </summary>
        private BarList _Childs;

        /// <summary>
        /// The list of controls.
        /// </summary>
        protected ControlList _Controls;

        /// <summary>
        /// The bar caption.
        /// </summary>
        private string _Caption;

        /// <summary>
        /// The bar index.
        /// </summary>
        private int _Index;

        /// <summary>
        /// Gets information about the bar.
        /// </summary>
        protected Prisarix.Studio.Attributes.BarAttribute Attribute { get; }
    }
}
