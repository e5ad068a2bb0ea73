// Stands in for the CAD host's palette API (HostMgdAvalonia.ApplicationServices.Application): only the members the
// parts call. The host starts Avalonia inside its own process when this class is first touched; this stand-in does
// the same with the platform's default backend and the Fluent theme.
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Themes.Fluent;
using Avalonia.Threading;

namespace HostMgdAvalonia.ApplicationServices
{
    /// <summary>
    /// The host's Avalonia application: set up once, on first use, on the thread that touches it.
    /// </summary>
    public static class Application
    {
        static Application()
        {
            // A host that already runs Avalonia keeps its own application.
            if (Avalonia.Application.Current is null)
            {
                AppBuilder.Configure<HostApplication>()
                    .UsePlatformDetect()
                    .SetupWithoutStarting();
            }
        }

        /// <summary>
        /// Shows the window as a modal dialog of the host and returns when it has closed.
        /// </summary>
        /// <param name="window">The window to show.</param>
        public static void ShowModalWindow(Window window)
        {
            if (window is null)
                throw new ArgumentNullException(nameof(window));

            // The host's main window is not an Avalonia window, so the dialog has no Avalonia owner: it is shown
            // and the dispatcher is run in a nested frame until the window closes.
            var frame = new DispatcherFrame();
            EventHandler closed = null;
            closed = (sender, e) =>
            {
                window.Closed -= closed;
                frame.Continue = false;
            };
            window.Closed += closed;
            window.Show();
            Dispatcher.UIThread.PushFrame(frame);
        }

        /// <summary>The Avalonia application the stand-in starts: the Fluent theme and nothing else.</summary>
        private sealed class HostApplication : Avalonia.Application
        {
            public override void Initialize() => Styles.Add(new FluentTheme());
        }
    }
}
