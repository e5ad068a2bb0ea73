using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Docks bars (<see cref="Content"/>s) at the edges of a container around its inner control, or
    /// in floating windows, shows and hides them and keeps their layout in a file.
    /// </summary>
    public sealed class DockingManager : IDisposable
    {
        private const int DefaultBarSize = 250;
        private const int CaptionHeight = 20;

        private readonly ContainerControl _container;
        private Control _innerControl;
        private bool _disposed;

        /// <summary>
        /// Docks the bars in <paramref name="container"/>.
        /// </summary>
        public DockingManager(ContainerControl container)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            _container = container;
            Contents = new ContentCollection(this);
        }

        /// <summary>
        /// The contents the manager knows, shown or not.
        /// </summary>
        public ContentCollection Contents { get; }

        /// <summary>
        /// Whether a bar docked at an edge keeps its size when the container is resized (the inner
        /// control takes the change).
        /// </summary>
        public bool AutoResize { get; set; }

        /// <summary>
        /// The control that fills the space the docked bars leave.
        /// </summary>
        public Control InnerControl
        {
            get => _innerControl;
            set
            {
                _innerControl = value;
                KeepInnerControlLast();
            }
        }

        /// <summary>
        /// Adds the content to the manager (if it is not there yet) and shows it in the given place.
        /// </summary>
        public Content AddContentWithState(Content content, State state)
        {
            Guard.ThrowIf.Argument.IsNull(content, nameof(content));
            if (!Contents.Contains(content))
            {
                // A content of another manager's collection is not taken over.
                throw new ArgumentException("The content belongs to another docking manager.", nameof(content));
            }

            Place(content, state, null);
            return content;
        }

        /// <summary>
        /// Shows the content where it was last placed.
        /// </summary>
        public void ShowContent(Content content)
        {
            Guard.ThrowIf.Argument.IsNull(content, nameof(content));
            if (content.Host == null)
            {
                Place(content, content.State, null);
            }

            content.Host.Visible = true;
            content.BringToFront();
        }

        /// <summary>
        /// Hides the content; it keeps its place for the next <see cref="ShowContent"/>.
        /// </summary>
        public void HideContent(Content content)
        {
            Guard.ThrowIf.Argument.IsNull(content, nameof(content));
            if (content.Host != null)
            {
                content.Host.Visible = false;
            }
        }

        /// <summary>
        /// Writes the place, size and visibility of every content, keyed by its title.
        /// </summary>
        public void SaveConfigToFile(string fileName)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(fileName, nameof(fileName));
            var root = new XElement("DockingConfig",
                Contents.Select(content => new XElement("Content",
                    new XAttribute("Title", content.Title),
                    new XAttribute("State", content.State),
                    new XAttribute("Visible", content.Visible),
                    new XAttribute("Size", BarSize(content).ToString(CultureInfo.InvariantCulture)))));
            new XDocument(root).Save(fileName);
        }

        /// <summary>
        /// Restores the layout written by <see cref="SaveConfigToFile"/> for the contents of the same
        /// titles; contents the file does not name keep their place. A file that is not such a
        /// layout throws.
        /// </summary>
        public void LoadConfigFromFile(string fileName)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(fileName, nameof(fileName));
            var root = XDocument.Load(fileName).Root;
            if (root == null || root.Name != "DockingConfig")
            {
                throw new FormatException($"'{fileName}' is not a docking layout.");
            }

            foreach (var element in root.Elements("Content"))
            {
                var content = Contents[(string)element.Attribute("Title") ?? string.Empty];
                if (content == null)
                {
                    continue;
                }

                var state = (State)Enum.Parse(typeof(State), (string)element.Attribute("State") ?? nameof(State.Dockable));
                var size = int.Parse((string)element.Attribute("Size") ?? DefaultBarSize.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                Place(content, state, size);
                content.Host.Visible = bool.Parse((string)element.Attribute("Visible") ?? bool.FalseString);
            }
        }

        /// <summary>
        /// Removes the bars from the container and closes the floating windows; the docked controls
        /// themselves belong to their owners and are not disposed.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            foreach (var content in Contents)
            {
                Unhost(content);
            }
        }

        /// <summary>
        /// The fill control must come first in the z-order so the edge bars are laid out before it.
        /// </summary>
        internal void KeepInnerControlLast()
        {
            if (_innerControl != null && _innerControl.Parent != null)
            {
                _innerControl.BringToFront();
            }
        }

        private static int BarSize(Content content)
        {
            var host = content.Host;
            if (host == null)
            {
                return DefaultBarSize;
            }

            return content.State == State.DockTop || content.State == State.DockBottom ? host.Height : host.Width;
        }

        private void Place(Content content, State state, int? size)
        {
            var barSize = size ?? (content.Host != null ? BarSize(content) : DefaultBarSize);
            Unhost(content);
            content.State = state;
            content.Host = state == State.Floating ? MakeFloatingWindow(content, barSize) : MakeDockedPanel(content, state, barSize);
            KeepInnerControlLast();
        }

        private Control MakeDockedPanel(Content content, State state, int size)
        {
            var panel = new Panel();
            switch (state)
            {
                case State.DockTop:
                    panel.Dock = DockStyle.Top;
                    panel.Height = size;
                    break;
                case State.DockBottom:
                    panel.Dock = DockStyle.Bottom;
                    panel.Height = size;
                    break;
                case State.DockLeft:
                    panel.Dock = DockStyle.Left;
                    panel.Width = size;
                    break;
                default:
                    panel.Dock = DockStyle.Right;
                    panel.Width = size;
                    break;
            }

            Fill(panel, content);
            _container.Controls.Add(panel);
            return panel;
        }

        private Control MakeFloatingWindow(Content content, int size)
        {
            var window = new Form
            {
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterParent,
                Size = new Size(size, size),
                Text = content.Title,
                Owner = _container.FindForm()
            };

            // Closing a floating bar hides it, as the caption bar's close button does.
            window.FormClosing += (_, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing && !_disposed)
                {
                    e.Cancel = true;
                    window.Visible = false;
                }
            };
            content.Control.Dock = DockStyle.Fill;
            window.Controls.Add(content.Control);
            return window;
        }

        private void Fill(Panel panel, Content content)
        {
            content.Control.Dock = DockStyle.Fill;
            panel.Controls.Add(content.Control);
            if (!content.CaptionBar)
            {
                return;
            }

            var caption = new Panel { Dock = DockStyle.Top, Height = CaptionHeight, BackColor = SystemColors.ActiveCaption };
            var title = new Label
            {
                Dock = DockStyle.Fill,
                Text = content.Title,
                ForeColor = SystemColors.ActiveCaptionText,
                TextAlign = ContentAlignment.MiddleLeft,
                ImageList = content.ImageList,
                ImageIndex = content.ImageList != null ? content.ImageIndex : -1,
                ImageAlign = ContentAlignment.MiddleLeft
            };
            caption.Controls.Add(title);
            if (content.CloseButton)
            {
                var close = new Button { Dock = DockStyle.Right, Width = CaptionHeight, Text = "×", FlatStyle = FlatStyle.Flat };
                close.Click += (_, _) => HideContent(content);
                caption.Controls.Add(close);
            }

            panel.Controls.Add(caption);
        }

        private void Unhost(Content content)
        {
            var host = content.Host;
            if (host == null)
            {
                return;
            }

            content.Host = null;
            host.Controls.Remove(content.Control);
            host.Parent?.Controls.Remove(host);
            host.Dispose();
        }
    }
}
