// Stands in for the CAD host's palette API (HostMgdAvalonia.Windows.PaletteSet): only the members the parts call.
// The host docks the palette's content in its own frame; this stand-in shows the content's window as an ordinary
// top-level Avalonia window.
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;

namespace HostMgdAvalonia.Windows
{
    /// <summary>
    /// A dockable palette of the CAD host that holds one or more Avalonia windows, each on its own tab.
    /// </summary>
    public class PaletteSet
    {
        private readonly List<KeyValuePair<string, Window>> _palettes = new List<KeyValuePair<string, Window>>();
        private bool _visible;

        /// <summary>
        /// Initializes a new palette set with the name shown in its title bar.
        /// </summary>
        /// <param name="name">The title of the palette set.</param>
        public PaletteSet(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        /// <summary>Gets the title of the palette set.</summary>
        public string Name { get; }

        /// <summary>Gets or sets the smallest size the user can give the palette set.</summary>
        public Size MinimumSize { get; set; }

        /// <summary>Gets or sets whether the palette keeps the keyboard focus when the mouse leaves it.</summary>
        public bool KeepFocus { get; set; }

        /// <summary>
        /// Adds a window as a palette of the set, under the tab name.
        /// </summary>
        /// <param name="name">The name of the palette's tab.</param>
        /// <param name="window">The window whose content the palette shows.</param>
        public void Add(string name, Window window)
        {
            if (name is null)
                throw new ArgumentNullException(nameof(name));
            if (window is null)
                throw new ArgumentNullException(nameof(window));

            _palettes.Add(new KeyValuePair<string, Window>(name, window));
            if (_visible)
                Show(name, window);
        }

        /// <summary>
        /// Gets or sets whether the palette set is shown; showing it shows its windows, hiding it hides them.
        /// </summary>
        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                    return;

                _visible = value;
                foreach (var palette in _palettes)
                {
                    if (value)
                        Show(palette.Key, palette.Value);
                    else
                        palette.Value.Hide();
                }
            }
        }

        private void Show(string name, Window window)
        {
            if (string.IsNullOrEmpty(window.Title))
                window.Title = _palettes.Count > 1 ? Name + " - " + name : Name;
            if (MinimumSize.Width > 0)
                window.MinWidth = MinimumSize.Width;
            if (MinimumSize.Height > 0)
                window.MinHeight = MinimumSize.Height;

            window.Show();
            if (KeepFocus)
                window.Activate();
        }
    }
}
