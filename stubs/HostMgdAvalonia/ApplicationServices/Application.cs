// Stands in for the CAD host's palette API (HostMgdAvalonia.ApplicationServices.Application): only the members the
// parts call. The host starts Avalonia inside its own process when this class is first touched; this stand-in does
// the same with the platform's default backend and the Fluent theme.
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Themes.Fluent;

namespace HostMgdAvalonia.ApplicationServices
{
    /// <summary>
    /// The host's Avalonia application: set up once, on first use, on the thread that touches it.
    /// </summary>
    public static class Application
    {
        static Application()
        {
            // The host starts Avalonia before anything reads its application: reading Avalonia's Application.Current
            // first makes the UI thread's dispatcher one without the platform's message loop, and a palette then
            // reads no keyboard or mouse.
            AppBuilder.Configure<HostApplication>()
                .UsePlatformDetect()
                .SetupWithoutStarting();
        }

        /// <summary>
        /// Shows the window as a dialog of the host. The host's modal message loop is not rebuilt: the window is shown
        /// as an ordinary window and the call returns at once, as the callers allow ("a modal show may not return
        /// until the window closes").
        /// </summary>
        /// <param name="window">The window to show.</param>
        public static void ShowModalWindow(Window window)
        {
            if (window is null)
                throw new ArgumentNullException(nameof(window));

            window.Show();
        }

        /// <summary>The Avalonia application the stand-in starts: the Fluent theme and nothing else.</summary>
        private sealed class HostApplication : Avalonia.Application
        {
            public override void Initialize() => Styles.Add(new FluentTheme());
        }
    }
}
