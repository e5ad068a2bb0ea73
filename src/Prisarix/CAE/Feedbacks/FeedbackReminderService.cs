/*
 * Invites the user to give feedback once application startup has finished. Activate hooks the
 * startup-ended event, and the handler shows a tray icon with a balloon tip, where clicking the
 * icon opens the feedback window. Nothing is shown in silent mode. Any failure while creating the
 * icon is swallowed, and Deactivate disposes the icon if it was created.
 */
namespace Prisarix.CAE.Feedbacks
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ModuleBase;
    using Platform.Localization;
    using Platform.PlatformIfaces;
    using Platform.UI.Localization;
    using Studio.Core;
    using Utils;

    [Component]
    public sealed class FeedbackReminderService : CwComponent
    {
        private readonly IFeedbackService _feedbackService;
        /// <summary>
        /// Stays null until the startup event fires, so Deactivate must cope with a null icon.
        /// </summary>
        private NotifyIcon _trayIcon;

        public override void Activate()
        {
            Startup.StartUpEnded += SendFeedback;
        }

        public override void Deactivate()
        {
            // Exceptions from disposal are ignored so that deactivation always completes.
            try
            {
                _trayIcon?.Dispose();
            }
            catch (Exception)
            {
            }
        }

        public FeedbackReminderService(IFeedbackService feedbackService)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackService, nameof(feedbackService));
            _feedbackService = feedbackService;
        }

        private void SendFeedback(object obj, EventArgs eventArgs)
        {
            // In silent mode no tray icon or balloon is created at all.
            if (CwPlatform.Silent) return;

            // Every failure here, including icon extraction or showing the balloon, is caught and
            // ignored, so startup is never interrupted by this reminder.
            try
            {
                // The icon uses the running executable's associated icon and becomes visible
                // immediately.
                _trayIcon = new NotifyIcon
                {
                    Text = PlatformUILocalizationDictionary.ПоделитесьСвоейИстороной.GetLocalizedString(),
                    Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath),
                    Visible = true
                };

                _trayIcon.MouseClick += (sender, args) =>
                {
                    _feedbackService.ShowFeedbackWindow();
                };


                // Shows the balloon with a 1000 ms timeout, reusing the invitation text as the
                // body under a separate title.
                _trayIcon.ShowBalloonTip(1000, PlatformUILocalizationDictionary.ВыКонтактировали.GetLocalizedString(),
                    PlatformUILocalizationDictionary.ПоделитесьСвоейИстороной.GetLocalizedString(), ToolTipIcon.Info);
            }
            catch
            {
            }
        }
    }
}
