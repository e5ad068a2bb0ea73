using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// A control docked by a <see cref="DockingManager"/>: the control with its title, its caption
    /// bar and the place the manager shows it in.
    /// </summary>
    public sealed class Content
    {
        internal Content(DockingManager manager, Control control, string title)
        {
            DockingManager = manager;
            Control = control;
            Title = title ?? string.Empty;
        }

        /// <summary>
        /// The manager that docks this content.
        /// </summary>
        public DockingManager DockingManager { get; }

        /// <summary>
        /// The docked control.
        /// </summary>
        public Control Control { get; }

        /// <summary>
        /// The title shown in the caption bar; the key of the content in a saved layout.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Whether a caption bar with the title is shown above the control.
        /// </summary>
        public bool CaptionBar { get; set; } = true;

        /// <summary>
        /// Whether the caption bar has a button that hides the content.
        /// </summary>
        public bool CloseButton { get; set; } = true;

        /// <summary>
        /// The images of the content; <see cref="ImageIndex"/> picks the one shown in the caption bar.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// The index in <see cref="ImageList"/> of the content's image; -1 for none.
        /// </summary>
        public int ImageIndex { get; set; } = -1;

        /// <summary>
        /// Where the content is docked.
        /// </summary>
        public State State { get; internal set; } = State.Dockable;

        /// <summary>
        /// Whether the content is shown.
        /// </summary>
        public bool Visible => Host != null && Host.Visible;

        /// <summary>
        /// The panel (or floating window) that holds the control; null until the content is added
        /// to the manager with a state.
        /// </summary>
        internal Control Host { get; set; }

        /// <summary>
        /// Puts the content in front of the others docked at the same edge.
        /// </summary>
        public void BringToFront()
        {
            Control.BringToFront();
            Host?.BringToFront();
            DockingManager.KeepInnerControlLast();
        }
    }
}
