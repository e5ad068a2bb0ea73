/*
 * Runs a 3 GB flag check after startup and uses a marker file in the local user settings folder to
 * skip the check on later starts. The constructor only subscribes to Startup.StartEnded, so the
 * check runs when that event fires. The marker is created only when
 * DiagnosticsService.Check3GbFlag has cleared NeedShow3GSupportMsg.
 */
using System;
using System.IO;
using System.Security;
using System.Security.AccessControl;
using Prisarix.CAE.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Check3GbFlag
{
    /// <summary>
    /// Сервис проверки 3GB флага.
    /// </summary>
    [Component(AutoActivate = true)]
    public sealed class Check3GbService
    {
        private readonly IDirectories _directories;
        private readonly IMessageBox _messageBox;

        public Check3GbService(IDirectories directories, IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));

            _directories = directories;
            _messageBox = messageBox;

            Startup.StartEnded += Check3GbFlag;
        }

        private void Check3GbFlag(object? sender, EventArgs e)
        {
            string filename = PathCombiner.Combine(_directories.LocalUserSettings, "NeedShow3GSupportMsg");

            // An existing marker file means the check is skipped entirely.
            if (File.Exists(filename))
            {
                return;
            }

            // The flag is set to true first, so only a clear made by Check3GbFlag counts. If the
            // flag stays true, no marker is written and the check runs again at the next start.
            DiagnosticsService.NeedShow3GSupportMsg = true;

            DiagnosticsService.Check3GbFlag();

            if (DiagnosticsService.NeedShow3GSupportMsg)
            {
                return;
            }

            try
            {
                // Create returns an open stream, which is disposed at once so that only the empty
                // file remains. A missing folder or denied access is reported in a message box,
                // and no marker is written in those cases.
                File.Create(filename).Dispose();
            }
            catch (DirectoryNotFoundException)
            {
                _messageBox.Show(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ОтсутствуетЧастьПутиИлиНедостаточноПрав_Файл_0), filename));
            }
            catch (UnauthorizedAccessException)
            {
                _messageBox.Show(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НедостаточноПравДоступа_Файл_0), filename));
            }
        }
    }
}
