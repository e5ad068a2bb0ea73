/*
 * Fills a new ElSocket: it sets GxId from the socket setting, adds one ElSocketSection child per
 * SocketPartCount, then saves.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Electrica.Creators;

internal sealed class SocketCreator : IDeviceCreator
{
    public void Create(IAcadObject obj)
    {
        if (obj is not ElSocket curSocket)
            return;

        var settingsProvider = CwPlatform.ResolveNotNull<IElSettingsProvider>();
        curSocket.GxId = settingsProvider.SocketIndex;
        // Section titles are numbered from 1, so a SocketPartCount of 3 passes "1", "2" and "3"
        // into the localized format; a count of zero or less adds no sections.
        for (var i = 0; i < curSocket.Db.SocketPartCount; i++)
        {
            var elsSocketPart = curSocket.Net.ObjectFactory.CreateDo<ElSocketSection>(curSocket.AcId.paperId);
            elsSocketPart.TitleName =
                string.Format(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Socket),
                    (i + 1).ToString());
            curSocket.AddChild(elsSocketPart);
        }

        curSocket.Save();
    }
}
