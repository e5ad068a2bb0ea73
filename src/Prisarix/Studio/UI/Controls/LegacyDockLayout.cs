using AvalonDock.Layout;
using System;
using System.Xml.Linq;

namespace Prisarix.Studio.UI.Controls
{
    /// <summary>
    /// Converts a legacy-format docking layout into the <see cref="LayoutRoot"/> of this version.
    /// </summary>
    /// <remarks>
    /// Reads the documents written by the previous version's dock control.
    /// </remarks>
    internal static class LegacyDockLayout
    {
        /// <summary>
        /// Converts a layout written by the previous version of <see cref="DockControl"/> into this
        /// version's layout, placing each visible panel it names.
        /// </summary>
        /// <param name="document">The document to convert</param>
        /// <param name="homes">The panels and their sides</param>
        /// <param name="panelOf">The panel of the given identifier</param>
        /// <param name="dpi">The scale of the display the sizes are scaled by</param>
        /// <returns>The converted layout</returns>
        public static LayoutRoot Convert(XDocument document, PanelHomeStrategy homes, System.Func<string, LayoutAnchorable> panelOf, System.Windows.DpiScale dpi)
        {
            // Guard the references the conversion dereferences; the display scale is a value type
            // and needs no check.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(homes, nameof(homes));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(panelOf, nameof(panelOf));

            // Only a document whose root element is named DockingConfig is accepted, whatever its
            // namespace; anything else stops the conversion before a layout is built.
            if (document.Root is not { Name.LocalName: "DockingConfig" } config)
            {
                throw new FormatException("The file is not a layout of the legacy dock");
            }

            LayoutRoot layout = new LayoutRoot();

            // Entries are handled in document order, so a panel named twice is placed by each
            // entry in turn.
            foreach (XElement content in config.Elements("Content"))
            {
                // A hidden panel, or one whose Visible flag is missing or unreadable, is left out
                // of the layout.
                if (!Flag(content, "Visible"))
                {
                    continue;
                }

                // An entry without a name, or naming a panel the caller does not supply, is
                // skipped rather than failing the whole layout.
                if ((string)content.Attribute("Name") is not { } name || panelOf(name) is not { } panel)
                {
                    continue;
                }

                // AutoHidden is tested before Docked, so an entry that sets both is put away at a
                // side rather than docked.
                if (Flag(content, "AutoHidden"))
                {
                    AutoHide(layout, homes, panel, content, dpi);
                }
                else if (Flag(content, "Docked"))
                {
                    Dock(layout, homes, panel, content, dpi);
                }
                else
                {
                    // Anything neither auto-hidden nor docked is treated as floating.
                    Float(layout, homes, panel, content, dpi);
                }
            }

            return layout;
        }

        /// <summary>
        /// Puts a panel shown in place, sizing its pane by the recorded size.
        /// </summary>
        /// <param name="root">The layout under construction</param>
        /// <param name="homes">The panels and their sides</param>
        /// <param name="panel">The panel</param>
        /// <param name="content">The entry the panel is read from</param>
        /// <param name="dpi">The scale of the display the sizes are scaled by</param>
        private static void Dock(LayoutRoot root, PanelHomeStrategy homes, LayoutAnchorable panel, XElement content, System.Windows.DpiScale dpi)
        {
            // The recorded side is stored before placing, because PlaceAtHome reads the panel's
            // home to pick the pane.
            AnchorSide side = Home(homes, panel, SideOf(content, "DockingRestore"));

            (double width, double height) = Read(content, "DisplaySize", dpi);

            // PlaceAtHome may add the panel to an existing pane on that side, so the size below is
            // applied to the whole shared pane.
            homes.PlaceAtHome(root, panel);

            // Without an anchorable pane as parent there is nothing to size, and the recorded size
            // is dropped.
            if (panel.Parent is not LayoutAnchorablePane pane)
            {
                return;
            }

            // A panel above or below makes its pane's height the one that matters, not its width.
            if (side is AnchorSide.Left or AnchorSide.Right)
            {
                pane.DockWidth = new(width);
            }
            else
            {
                pane.DockHeight = new(height);
            }
        }

        /// <summary>
        /// Puts a panel away at its recorded side, with the size it shows again by.
        /// </summary>
        /// <param name="root">The layout under construction</param>
        /// <param name="homes">The panels and their sides</param>
        /// <param name="panel">The panel</param>
        /// <param name="content">The entry the panel is read from</param>
        /// <param name="dpi">The scale of the display the sizes are scaled by</param>
        private static void AutoHide(LayoutRoot root, PanelHomeStrategy homes, LayoutAnchorable panel, XElement content, System.Windows.DpiScale dpi)
        {
            // The side is still recorded so a later dock puts the panel back where it was put
            // away.
            AnchorSide side = Home(homes, panel, SideOf(content, "AutoHideRestore"));
            (panel.AutoHideWidth, panel.AutoHideHeight) = Read(content, "AutoHideSize", dpi);

            // Each panel gets its own group, so panels put away at one side are not tabbed
            // together.
            LayoutAnchorGroup group = new();

            group.Children.Add(panel);
            // An unknown side falls back to the right, matching the default of HomeOf.
            AnchorSideOf(root, side).Children.Add(group);
        }

        /// <summary>
        /// Puts a panel in a window of its own.
        /// </summary>
        /// <param name="root">The layout under construction</param>
        /// <param name="homes">The panels and their sides</param>
        /// <param name="panel">The panel</param>
        /// <param name="content">The entry the panel is read from</param>
        /// <param name="dpi">The scale of the display the sizes are scaled by</param>
        private static void Float(LayoutRoot root, PanelHomeStrategy homes, LayoutAnchorable panel, XElement content, System.Windows.DpiScale dpi)
        {
            // The result is ignored; the call only records the side so the panel docks there when
            // it leaves its window.
            Home(homes, panel, SideOf(content, "DockingRestore"));

            (double left, double top) = Read(content, "DisplayLocation", dpi);
            (double width, double height) = Read(content, "FloatingSize", dpi);

            // The size recorded is of the panel, not of the window around it, which has a caption.
            LayoutAnchorablePaneGroup pane = new(new LayoutAnchorablePane(panel))
            {
                FloatingLeft = left,
                FloatingTop = top,
                FloatingWidth = width,
                FloatingHeight = height + System.Windows.SystemParameters.SmallCaptionHeight,
            };

            // Each floating panel gets a window of its own, even if the old layout grouped
            // floating panels.
            root.FloatingWindows.Add(new LayoutAnchorableFloatingWindow { RootPanel = pane });
        }

        /// <summary>
        /// Records the side a panel is shown at, or returns the one recorded before.
        /// </summary>
        /// <param name="homes">The panels and their sides</param>
        /// <param name="panel">The panel</param>
        /// <param name="side">The side the entry names, or <c>null</c> if it names none</param>
        /// <returns>The side the panel now belongs to</returns>
        private static AnchorSide Home(PanelHomeStrategy homes, LayoutAnchorable panel, AnchorSide? side)
        {
            // A null side keeps whatever side was recorded before, or the right side if none was.
            if (side is { } value)
            {
                homes.SetHome(panel.ContentId, value);
            }

            return homes.HomeOf(panel.ContentId);
        }

        /// <summary>
        /// Reads the side a restore entry names.
        /// </summary>
        /// <param name="content">The entry</param>
        /// <param name="restore">The name of the element holding the side</param>
        /// <returns>The side, or <c>null</c> if the entry names none</returns>
        private static AnchorSide? SideOf(XElement content, string restore) => (string)content.Element(restore)?.Element("State")?.Attribute("Value") switch
        {
            "DockLeft" => AnchorSide.Left,
            "DockRight" => AnchorSide.Right,
            "DockTop" => AnchorSide.Top,
            "DockBottom" => AnchorSide.Bottom,
            _ => null,
        };

        /// <summary>
        /// Returns the side of a layout to put a panel away in.
        /// </summary>
        /// <param name="root">The layout</param>
        /// <param name="side">The side wanted</param>
        /// <returns>The side</returns>
        private static LayoutAnchorSide AnchorSideOf(LayoutRoot root, AnchorSide side) => side switch
        {
            AnchorSide.Left => root.LeftSide,
            AnchorSide.Top => root.TopSide,
            AnchorSide.Bottom => root.BottomSide,
            _ => root.RightSide,
        };

        /// <summary>
        /// Reads a named Boolean of a content entry; a missing one is false.
        /// </summary>
        /// <param name="content">The entry</param>
        /// <param name="name">The attribute name</param>
        /// <returns>The flag</returns>
        private static bool Flag(XElement content, string name) => bool.TryParse(content.Attribute(name)?.Value, out bool value) && value;

        /// <summary>
        /// Reads a named pair of coordinates off a content entry, scaled by the screen.
        /// </summary>
        /// <param name="content">The entry</param>
        /// <param name="name">The attribute name</param>
        /// <param name="dpi">The scale of the display</param>
        /// <returns>The pair</returns>
        private static (double X, double Y) Read(XElement content, string name, System.Windows.DpiScale dpi)
        {
            // Both comma and semicolon separate the pair, so "120,80" and "120;80" both read as
            // two numbers.
            string[] pair = (content.Attribute(name)?.Value ?? throw new FormatException(name + " is missing")).Split(',', ';');

            // An empty part or a third number makes the pair invalid; the exception ends the whole
            // conversion.
            if (pair.Length != 2)
            {
                throw new FormatException(name + " is not a pair of numbers");
            }

            // Stored values are device pixels; at a scale of 1.5, 300 becomes 200
            // device-independent units. int.Parse rejects fractions and throws on non-numbers.
            return (int.Parse(pair[0], System.Globalization.CultureInfo.InvariantCulture) / dpi.DpiScaleX,
                    int.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture) / dpi.DpiScaleY);
        }
    }
}
