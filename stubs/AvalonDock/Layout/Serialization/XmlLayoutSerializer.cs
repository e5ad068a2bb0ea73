// Stand-in for AvalonDock's XmlLayoutSerializer: writes a manager's layout to an XML file and reads it back.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AvalonDock.Layout.Serialization
{
    /// <summary>What a saved content is to show; cancelling leaves the content out.</summary>
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object previousContent)
        {
            Model = model;
            Content = previousContent;
        }

        /// <summary>The content read from the file.</summary>
        public LayoutContent Model { get; }

        /// <summary>What it shows: at first what the content of that id showed before.</summary>
        public object Content { get; set; }
    }

    /// <summary>
    /// Saves the layout of a manager as XML, and replaces it with one read back. Only the layout
    /// is saved: on reading, each content gets what the content of the same id showed before, or
    /// what the <see cref="LayoutSerializationCallback"/> handlers give it.
    /// </summary>
    public class XmlLayoutSerializer
    {
        private static readonly GridLengthConverter Lengths = new GridLengthConverter();

        private readonly DockingManager _manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        /// <summary>Raised for each content read, before the layout is put in the manager.</summary>
        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        /// <summary>Writes the manager's layout to the file.</summary>
        public void Serialize(string filepath)
        {
            new XDocument(Write(_manager.Layout)).Save(filepath);
        }

        /// <summary>Reads a layout from the file and puts it in the manager.</summary>
        public void Deserialize(string filepath)
        {
            var document = XDocument.Load(filepath);
            if (document.Root?.Name.LocalName != nameof(LayoutRoot))
            {
                throw new FormatException("The file is not a docking layout.");
            }
            var layout = (LayoutRoot)Read(document.Root);
            var previous = _manager.Layout.Descendents().OfType<LayoutContent>()
                .Where(content => content.ContentId != null)
                .GroupBy(content => content.ContentId)
                .ToDictionary(group => group.Key, group => group.First().Content);
            foreach (var content in layout.Descendents().OfType<LayoutContent>().ToList())
            {
                object before = null;
                if (content.ContentId != null)
                {
                    previous.TryGetValue(content.ContentId, out before);
                }
                var args = new LayoutSerializationCallbackEventArgs(content, before);
                LayoutSerializationCallback?.Invoke(this, args);
                // This stub takes every content that is cancelled or left without Content out of
                // the layout, whereas AvalonDock, when no handler is attached, hides an anchorable
                // that has no earlier content and keeps it in the layout.
                if (args.Cancel || args.Content == null)
                {
                    content.Parent?.RemoveChild(content);
                }
                else
                {
                    content.Content = args.Content;
                }
            }
            _manager.Layout = layout;
        }

        private static XElement Write(ILayoutElement element)
        {
            var node = new XElement(element.GetType().Name);
            switch (element)
            {
                case LayoutRoot root:
                    node.Add(new XElement("RootPanel", root.RootPanel == null ? null : Write(root.RootPanel)));
                    foreach (var side in new[] { root.LeftSide, root.TopSide, root.RightSide, root.BottomSide })
                    {
                        node.Add(new XElement(side.Side + "Side", side.Children.Select(Write)));
                    }
                    node.Add(new XElement("FloatingWindows", root.FloatingWindows.Select(Write)));
                    node.Add(new XElement("Hidden", root.Hidden.Select(Write)));
                    return node;
                case LayoutAnchorableFloatingWindow window:
                    if (window.RootPanel != null)
                    {
                        node.Add(Write(window.RootPanel));
                    }
                    return node;
                case LayoutAnchorable anchorable:
                    WriteContent(node, anchorable);
                    node.SetAttributeValue(nameof(anchorable.AutoHideWidth), anchorable.AutoHideWidth.ToString(CultureInfo.InvariantCulture));
                    node.SetAttributeValue(nameof(anchorable.AutoHideHeight), anchorable.AutoHideHeight.ToString(CultureInfo.InvariantCulture));
                    return node;
                case LayoutContent content:
                    WriteContent(node, content);
                    return node;
            }
            if (element is ILayoutOrientableGroup orientable)
            {
                node.SetAttributeValue(nameof(orientable.Orientation), orientable.Orientation);
            }
            switch (element)
            {
                case LayoutPositionableGroup<ILayoutPanelElement> group:
                    WritePosition(node, group);
                    break;
                case LayoutPositionableGroup<LayoutAnchorable> group:
                    WritePosition(node, group);
                    break;
                case LayoutPositionableGroup<LayoutAnchorablePane> group:
                    WritePosition(node, group);
                    break;
                case LayoutPositionableGroup<LayoutContent> group:
                    WritePosition(node, group);
                    break;
            }
            if (element is ILayoutContainer container)
            {
                node.Add(container.Children.Select(Write));
            }
            return node;
        }

        private static void WriteContent(XElement node, LayoutContent content)
        {
            node.SetAttributeValue(nameof(content.ContentId), content.ContentId);
            node.SetAttributeValue(nameof(content.Title), content.Title);
            node.SetAttributeValue(nameof(content.IsSelected), content.IsSelected);
            node.SetAttributeValue(nameof(content.CanFloat), content.CanFloat);
            node.SetAttributeValue(nameof(content.CanClose), content.CanClose);
        }

        private static void WritePosition<T>(XElement node, LayoutPositionableGroup<T> group)
            where T : class, ILayoutElement
        {
            node.SetAttributeValue(nameof(group.DockWidth), Lengths.ConvertToInvariantString(group.DockWidth));
            node.SetAttributeValue(nameof(group.DockHeight), Lengths.ConvertToInvariantString(group.DockHeight));
            node.SetAttributeValue(nameof(group.FloatingLeft), group.FloatingLeft.ToString(CultureInfo.InvariantCulture));
            node.SetAttributeValue(nameof(group.FloatingTop), group.FloatingTop.ToString(CultureInfo.InvariantCulture));
            node.SetAttributeValue(nameof(group.FloatingWidth), group.FloatingWidth.ToString(CultureInfo.InvariantCulture));
            node.SetAttributeValue(nameof(group.FloatingHeight), group.FloatingHeight.ToString(CultureInfo.InvariantCulture));
        }

        private static ILayoutElement Read(XElement node)
        {
            switch (node.Name.LocalName)
            {
                case nameof(LayoutRoot):
                    var root = new LayoutRoot();
                    root.RootPanel = node.Element("RootPanel")?.Elements().Select(Read).OfType<LayoutPanel>().FirstOrDefault() ?? new LayoutPanel();
                    foreach (var side in new[] { root.LeftSide, root.TopSide, root.RightSide, root.BottomSide })
                    {
                        Fill(side.Children, node.Element(side.Side + "Side"));
                    }
                    Fill(root.FloatingWindows, node.Element("FloatingWindows"));
                    Fill(root.Hidden, node.Element("Hidden"));
                    return root;
                case nameof(LayoutAnchorableFloatingWindow):
                    return new LayoutAnchorableFloatingWindow
                    {
                        RootPanel = node.Elements().Select(Read).OfType<LayoutAnchorablePaneGroup>().FirstOrDefault(),
                    };
                case nameof(LayoutAnchorable):
                    var anchorable = ReadContent(new LayoutAnchorable(), node);
                    anchorable.AutoHideWidth = Number(node, nameof(anchorable.AutoHideWidth));
                    anchorable.AutoHideHeight = Number(node, nameof(anchorable.AutoHideHeight));
                    return anchorable;
                case nameof(LayoutDocument):
                    return ReadContent(new LayoutDocument(), node);
                case nameof(LayoutPanel):
                    var panel = ReadPosition(new LayoutPanel(), node);
                    panel.Orientation = Orientation(node);
                    return panel;
                case nameof(LayoutAnchorablePane):
                    return ReadPosition(new LayoutAnchorablePane(), node);
                case nameof(LayoutAnchorablePaneGroup):
                    var paneGroup = ReadPosition(new LayoutAnchorablePaneGroup(), node);
                    paneGroup.Orientation = Orientation(node);
                    return paneGroup;
                case nameof(LayoutDocumentPane):
                    return ReadPosition(new LayoutDocumentPane(), node);
                case nameof(LayoutAnchorGroup):
                    var anchorGroup = new LayoutAnchorGroup();
                    Fill(anchorGroup.Children, node);
                    return anchorGroup;
                default:
                    throw new FormatException("Unknown layout element " + node.Name.LocalName);
            }
        }

        private static T ReadContent<T>(T content, XElement node)
            where T : LayoutContent
        {
            content.ContentId = (string)node.Attribute(nameof(content.ContentId));
            content.Title = (string)node.Attribute(nameof(content.Title));
            content.CanFloat = (bool?)node.Attribute(nameof(content.CanFloat)) ?? true;
            content.CanClose = (bool?)node.Attribute(nameof(content.CanClose)) ?? true;
            content.IsSelected = (bool?)node.Attribute(nameof(content.IsSelected)) ?? false;
            return content;
        }

        /// <summary>Reads a group's sizes and children.</summary>
        private static TGroup ReadPosition<TGroup>(TGroup group, XElement node)
            where TGroup : ILayoutContainer
        {
            switch ((object)group)
            {
                case LayoutPositionableGroup<ILayoutPanelElement> panel:
                    Position(panel, node);
                    break;
                case LayoutPositionableGroup<LayoutAnchorable> pane:
                    Position(pane, node);
                    break;
                case LayoutPositionableGroup<LayoutAnchorablePane> paneGroup:
                    Position(paneGroup, node);
                    break;
                case LayoutPositionableGroup<LayoutContent> documents:
                    Position(documents, node);
                    break;
            }
            return group;
        }

        private static void Position<T>(LayoutPositionableGroup<T> group, XElement node)
            where T : class, ILayoutElement
        {
            group.DockWidth = Length(node, nameof(group.DockWidth));
            group.DockHeight = Length(node, nameof(group.DockHeight));
            group.FloatingLeft = Number(node, nameof(group.FloatingLeft));
            group.FloatingTop = Number(node, nameof(group.FloatingTop));
            group.FloatingWidth = Number(node, nameof(group.FloatingWidth));
            group.FloatingHeight = Number(node, nameof(group.FloatingHeight));
            Fill(group.Children, node);
        }

        /// <summary>Adds the elements read from the node's children to the collection.</summary>
        private static void Fill<T>(System.Collections.Generic.ICollection<T> children, XElement node)
        {
            if (node == null)
            {
                return;
            }
            foreach (var child in node.Elements().Select(Read).OfType<T>())
            {
                children.Add(child);
            }
        }

        private static double Number(XElement node, string name)
        {
            var text = (string)node.Attribute(name);
            return text == null ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static GridLength Length(XElement node, string name)
        {
            var text = (string)node.Attribute(name);
            return text == null ? new GridLength(1.0, GridUnitType.Star) : (GridLength)Lengths.ConvertFromInvariantString(text);
        }

        private static Orientation Orientation(XElement node)
        {
            var text = (string)node.Attribute(nameof(Orientation));
            return text == null ? System.Windows.Controls.Orientation.Horizontal : (Orientation)Enum.Parse(typeof(Orientation), text);
        }
    }
}
