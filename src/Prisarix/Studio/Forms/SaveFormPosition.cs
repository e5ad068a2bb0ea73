/*
 * Saves a form's window bounds and its layout to a per-form XML file in the local user settings
 * directory, and restores them when the form loads. Setting OwnerForm hooks the form's Load,
 * Shown, Closing and Disposed events. Closing runs SavePosition and Load runs LoadPosition.
 * Disposal detaches the component again. Controls are matched between save and load by a
 * backslash-separated path of control names rooted at the form name. Split containers on tab pages
 * that are not selected when the size changes are deferred. A SplitContainer's saved ratio is
 * applied on the first resize of the page's first child after that page is selected, through
 * _tabControl_Selected and then control_SizeChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Prisarix.Extensions;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Core;
using Prisarix.Studio.WPF;
using Prisarix.Utils;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Компонент сохраняющий позицию и размеры формы, например, при закрытии формы, и восстанавливающий их при первом открытии формы.
    /// </summary>
    public sealed class SaveFormPosition : Component
    {
        /// <summary>
        /// Tab pages that were not selected when LoadPosition changed the form size and that have
        /// not been selected since; each page is removed the first time it is selected.
        /// </summary>
        private readonly List<TabPage> _tabsToResize = new List<TabPage>();

        /// <summary>
        /// Saved size-to-distance ratios for split containers on those deferred pages, filled by
        /// LoadPosition and consumed one entry at a time by control_SizeChanged.
        /// </summary>
        private readonly Dictionary<SplitContainer, double> _dalayedSplitContainerPositions = new Dictionary<SplitContainer, double>();

        /// <summary>
        /// The delegates are created once and kept so that the OwnerForm setter can remove exactly
        /// the instances it added earlier.
        /// </summary>
        private readonly EventHandler _loadEventHandler;
        private readonly EventHandler _shownEventHandler;
        private readonly CancelEventHandler _cancelEventHandler;
        private readonly EventHandler _disposedEventHandler;
        private Form _ownerForm;
        private TabControl _tabControl;
        private IContainer components;

        /// <summary>
        /// Создает новый экземпляр компонента SaveFormPosition.
        /// </summary>
        public SaveFormPosition()
        {
            InitializeComponent();
            _loadEventHandler = OwnerFormLoad;
            _cancelEventHandler = OwnerFormClosing;
            _disposedEventHandler = OwnerFormDisposed;
        }

        /// <summary>
        /// Создает новый экземпляр компонента SaveFormPosition.
        /// </summary>
        /// <param name="container"><see cref="IContainer"/>.</param>
        public SaveFormPosition(IContainer container)
        {
            // Adding the component to the container lets the container dispose it together with
            // the form's other components.
            container.Add(this);
            InitializeComponent();
            _loadEventHandler = OwnerFormLoad;
            _shownEventHandler = OwnerFormShown;
            _cancelEventHandler = OwnerFormClosing;
            _disposedEventHandler = OwnerFormDisposed;
        }

        /// <summary>
        /// There is one file per form Name, so forms with the same Name read and write the same
        /// file; it can only be evaluated after OwnerForm is set.
        /// </summary>
        private string ConfigPath => OS.PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings, "SaveWindowPosition." + _ownerForm.Name + ".xml");

        /// <summary>
        /// <see cref="Form"/>, позиция и размеры которой подлежит сохранению.
        /// </summary>
        public Form? OwnerForm
        {
            get => _ownerForm;

            set
            {
                // Handlers are detached from the previous form first, so reassigning OwnerForm
                // leaves only the new form driving this component.
                if (_ownerForm is not null)
                {
                    _ownerForm.Load -= _loadEventHandler;
                    _ownerForm.Shown -= _shownEventHandler;
                    _ownerForm.Closing -= _cancelEventHandler;
                    _ownerForm.Disposed -= _disposedEventHandler;
                }

                _ownerForm = value;

                if (_ownerForm is not null)
                {
                    _ownerForm.Load += _loadEventHandler;
                    _ownerForm.Shown += _shownEventHandler;
                    _ownerForm.Closing += _cancelEventHandler;
                    _ownerForm.Disposed += _disposedEventHandler;
                }
            }
        }

        private void OwnerFormShown(object? sender, EventArgs e)
        {
        }

        #region Event Handlers

        /// <summary>
        /// Load the saved position information when the form's handle is created.
        /// </summary>
        /// <param name="sender">The form whose position information will be loaded.</param>
        /// <param name="e">Event arguments provided by the form load event.</param>
        private void OwnerFormLoad(object? sender, EventArgs e)
        {
            LoadPosition();
        }

        /// <summary>
        /// Handles the form closing event by saving the current window's position.
        /// </summary>
        /// <param name="sender">The form whose position will be saved.</param>
        /// <param name="e">Event arguments provided by the form closing event.</param>
        private void OwnerFormClosing(object? sender, CancelEventArgs e)
        {
            SavePosition();
        }

        /// <summary>
        /// Clean up this object when the owning form is disposed. 
        /// </summary>
        /// <param name="sender">Contains the form being disposed.</param>
        /// <param name="e">Holds the event data provided by the form disposed event.</param>
        private void OwnerFormDisposed(object? sender, EventArgs e)
        {
            // Assigning null goes through the setter, which unsubscribes all four handlers from
            // the disposed form.
            OwnerForm = null;
        }

        #endregion

        /// <summary>
        /// Выполняет сохранение текущих значений позиции и размеров управляемой формы в файл.
        /// </summary>
        private void SavePosition()
        {
            try
            {
                var settings = new XmlWriterSettings { Indent = true };
                using var writer = XmlWriterWrapper.Create(ConfigPath, settings);
                Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
                writer.WriteStartDocument();
                writer.WriteStartElement("position");
                // While the form is minimized, Bounds do not hold its normal size, so
                // RestoreBounds is stored instead.
                Rectangle formBounds = _ownerForm.WindowState == FormWindowState.Minimized ? _ownerForm.RestoreBounds : _ownerForm.Bounds;
                writer.WriteElementString("top", formBounds.Top.ToString());
                writer.WriteElementString("left", formBounds.Left.ToString());
                writer.WriteElementString("bottom", formBounds.Bottom.ToString());
                writer.WriteElementString("right", formBounds.Right.ToString());
                writer.WriteStartElement("splitters");
                // Keys are name paths such as "Main\Panel1\split1", and LoadPosition matches
                // against the same keys.
                foreach (var splitter in GetControls<Splitter>())
                {
                    writer.WriteStartElement("splitter");
                    writer.WriteElementString("name", splitter.Key);
                    writer.WriteElementString("position", splitter.Value.SplitPosition.ToString(null, null));
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteStartElement("split-containers");
                foreach (var splitter in GetControls<SplitContainer>())
                {
                    writer.WriteStartElement("split-container");
                    writer.WriteElementString("name", splitter.Key);

                    var splitContainer = splitter.Value;
                    // The ratio is total size divided by distance, which makes it independent of
                    // the window size: a 600-pixel container split at 200 stores 3, and at 900
                    // pixels it is later restored to 300.
                    double positionRatio = (double)OrientedSize(splitContainer) / splitContainer.SplitterDistance;
                    writer.WriteElementString("positionRatio", DoubleParser.ToString(positionRatio, null));
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteStartElement("treeControls");
                foreach (var treeControl in GetControls<TreeControl>())
                {
                    writer.WriteStartElement("treeControl");
                    writer.WriteElementString("name", treeControl.Key);
                    // Stores the tree's SelectedItemPath under the tree's name path.
                    writer.WriteElementString("selectedItem", treeControl.Value.SelectedItemPath);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception ex)
            {
                // Nothing to do here, this operation is optional.
            }
        }

        /// <summary>
        /// Загрузка информации о позиции и размере формы.
        /// </summary>
        /// <exception cref="XmlException">неверный формат файла xml.</exception>
        private void LoadPosition()
        {
            try
            {
                // Without a saved file the form keeps the bounds set by the designer.
                if (!File.Exists(ConfigPath))
                    return;

                // A null XmlResolver stops the document from fetching external entities or DTDs
                // while it is parsed.
                XmlDocument document = new() { XmlResolver = null };
                document.Load(ConfigPath);
                if (document.DocumentElement is null) return;
                XmlNode top = document.DocumentElement.SelectSingleNode("top");
                XmlNode left = document.DocumentElement.SelectSingleNode("left");
                XmlNode bottom = document.DocumentElement.SelectSingleNode("bottom");
                XmlNode right = document.DocumentElement.SelectSingleNode("right");

                // A missing element or a non-integer value throws here, before SetBounds runs, and
                // the outer catch then leaves the form unchanged.
                int iTop = int.Parse(top.InnerText.Trim());
                int iLeft = int.Parse(left.InnerText.Trim());
                int iBottom = int.Parse(bottom.InnerText.Trim());
                int iRight = int.Parse(right.InnerText.Trim());

                // The height is kept while the edge is moved to -1: with top -50 and bottom 350,
                // bottom becomes 350-(-49)=399 and top becomes -1, which is still 400 pixels high.
                if (iTop < -1)
                {
                    iBottom -= iTop + 1;
                    iTop = -1;
                }

                if (iLeft < -1)
                {
                    iRight -= iLeft + 1;
                    iLeft = -1;
                }

                // VirtualScreen covers all monitors together, so the width and height are capped
                // to the whole desktop rather than to one screen.
                Rectangle bounds = SystemInformation.VirtualScreen;
                if (iBottom - iTop > bounds.Height)
                    iBottom = iTop + bounds.Height;
                if (iRight - iLeft > bounds.Width)
                    iRight = iLeft + bounds.Width;

                // The form's MinimumSize is enforced, so the computed size never goes below it.
                int iWidth = _ownerForm.MinimumSize.Width < iRight - iLeft ? iRight - iLeft : _ownerForm.MinimumSize.Width;
                int iHeight = _ownerForm.MinimumSize.Height < iBottom - iTop ? iBottom - iTop : _ownerForm.MinimumSize.Height;

                // The window is shifted back, not shrunk, so that its bottom and right edges lie
                // inside the desktop; a height of 400 with top 900 on a desktop whose bottom is
                // 1080 gives top 680.
                if (iTop + iHeight > bounds.Bottom)
                    iTop = bounds.Bottom - iHeight;
                if (iLeft + iWidth > bounds.Right)
                    iLeft = bounds.Right - iWidth;

                // Only a change of size counts; a move with the same size defers nothing.
                bool boundsChanged = _ownerForm.Width != iWidth || _ownerForm.Height != iHeight;
                List<SplitContainer> splitPanelsToResize = new();

                List<TabControl> tabControls = GetControls<TabControl>(_ownerForm);
                // Only the first TabControl found by the depth-first search is handled.
                if (tabControls.Any() && boundsChanged)
                {
                    _tabControl = tabControls[0];
                    _tabControl.Selected += _tabControl_Selected;
                    foreach (TabPage tabPage in _tabControl.TabPages)
                    {
                        // The selected page is laid out at once with the new size, so only the
                        // other pages get deferred restoration.
                        if (_tabControl.SelectedTab != tabPage)
                        {
                            splitPanelsToResize.AddRange(GetControls<SplitContainer>(tabPage));
                            _tabsToResize.Add(tabPage);
                        }
                    }
                }

                _ownerForm.SetBounds(iLeft, iTop, iWidth, iHeight);

                var splitters = GetControls<Splitter>();
                var splitterNodes = document.DocumentElement.SelectNodes("splitters/splitter");
                foreach (XmlNode node in splitterNodes)
                {
                    XmlNode xmlNode = node.SelectSingleNode("name");
                    var name = xmlNode.InnerText.Trim();
                    // Saved names with no matching splitter are ignored, as are splitters that
                    // have no saved entry.
                    if (splitters.TryGetValue(name, out Splitter splitter))
                    {
                        var positionNode = node.SelectSingleNode("position");
                        int splitterPosition = int.Parse(positionNode.InnerText.Trim());
                        splitter.SplitPosition = splitterPosition;
                    }
                }

                var splitPanels = GetControls<SplitContainer>();
                // Remembers which containers were movable beforehand, so that only those are
                // unfixed again at the end; containers fixed by the designer stay fixed.
                List<SplitContainer> lockedPanels = splitPanels.Values.Where(c => !c.IsSplitterFixed).ToList();
                // ограничивают положение SplitContainer и не дают изменить его размер
                // временно блокируем их чтобы отобразить соотвествующее сохраненному положению размер
                foreach (KeyValuePair<string, SplitContainer> pair in splitPanels)
                {
                    pair.Value.IsSplitterFixed = true;
                }

                var splitPanelNodes = document.DocumentElement.SelectNodes("split-containers/split-container");
                foreach (XmlNode node in splitPanelNodes)
                {
                    // Each entry has its own try block, so one malformed or rejected entry does
                    // not stop the rest from being restored.
                    try
                    {
                        var name = node.SelectSingleNode("name")?.InnerText.Trim();
                        Guard.ThrowIf.Variable.IsNull(name, nameof(name));
                        if (!splitPanels.TryGetValue(name, out SplitContainer sp))
                            continue;

                        var positionNodeA = node.SelectSingleNode("positionRatio");
                        // A missing ratio defaults to 2, which places the splitter at half of the
                        // container.
                        double positionRatio = positionNodeA != null ? DoubleParser.Parse(positionNodeA.InnerText.Trim()) : 2D;
                        if (splitPanelsToResize.Contains(sp))
                        {
                            _dalayedSplitContainerPositions.Add(sp, positionRatio);
                        }
                        else
                        {
                            // The cast truncates: 1000 divided by 3 gives 333.
                            sp.SplitterDistance = (int)(OrientedSize(sp) / positionRatio);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                foreach (SplitContainer lockedPanel in lockedPanels)
                {
                    lockedPanel.IsSplitterFixed = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Keys start with the form name, for example "Main\", matching the layout SavePosition
        /// writes.
        /// </summary>
        private Dictionary<string, T> GetControls<T>() where T : Control
        {
            Dictionary<string, T> result = new();
            GetControls(_ownerForm, result, _ownerForm.Name + "\\");
            return result;
        }

        /// <summary>
        /// The search is recursive over all descendants and builds each key from the chain of Name
        /// values; Dictionary.Add throws if two controls produce the same path.
        /// </summary>
        private static void GetControls<T>(Control control, IDictionary<string, T> splitters, string path) where T : Control
        {
            foreach (Control childControl in control.Controls)
            {
                if (childControl is T splitter)
                    splitters.Add(path + splitter.Name, splitter);

                GetControls(childControl, splitters, path + childControl.Name + "\\");
            }
        }

        /// <summary>
        /// The result is an unnamed depth-first list in which a parent comes before its
        /// descendants, so index 0 is the first match found in Controls order.
        /// </summary>
        private static List<T> GetControls<T>(Control parentControl) where T : Control
        {
            List<T> result = new();
            foreach (Control childControl in parentControl.Controls)
            {
                if (childControl is T impVW)
                {
                    result.Add(impVW);
                }

                result.AddRange(GetControls<T>(childControl));
            }

            return result;
        }

        /// <summary>
        /// Once every deferred page has been selected, the handler unsubscribes itself from the
        /// TabControl.
        /// </summary>
        private void _tabControl_Selected(object sender, TabControlEventArgs e)
        {
            TabPage page = e.TabPage;
            if (!_tabsToResize.Contains(page))
                return;
            _tabsToResize.Remove(page);
            if (_tabsToResize.Count == 0)
            {
                _tabControl.Selected -= _tabControl_Selected;
            }

            // A page without child controls is skipped. Otherwise the first resize of its first
            // child after selection triggers the delayed split positions.
            if (page.Controls.Count > 0)
                page.Controls[0].SizeChanged += control_SizeChanged;
        }

        private void control_SizeChanged(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (control is null)
                return;
            Dictionary<string, SplitContainer> splitPanels = new();
            // An empty path prefix is used because only the values are needed here, to look up
            // deferred ratios.
            GetControls(control, splitPanels, string.Empty);
            // The resized control is added by hand because GetControls only visits its children.
            if (control is SplitContainer ownContainer)
                splitPanels["\\"] = ownContainer;

            foreach (SplitContainer sp in splitPanels.Values)
            {
                // The entry is removed before the distance is set, so each ratio is applied at
                // most once even if the setter throws.
                if (_dalayedSplitContainerPositions.TryGetValue(sp, out double positionRatio))
                {
                    try
                    {
                        _dalayedSplitContainerPositions.Remove(sp);
                        sp.SplitterDistance = (int)(OrientedSize(sp) / positionRatio);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The handler detaches after its first run, so later resizes keep whatever position
            // the user sets.
            control.SizeChanged -= control_SizeChanged;
        }

        private static int OrientedSize(SplitContainer splitContainer)
        {
            // Horizontal orientation stacks the panels top and bottom, so the splitter moves along
            // the height; vertical orientation uses the width.
            return splitContainer.Orientation == Orientation.Horizontal ? splitContainer.Height : splitContainer.Width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The container holds this component's own components and is disposed in Dispose(bool).
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
