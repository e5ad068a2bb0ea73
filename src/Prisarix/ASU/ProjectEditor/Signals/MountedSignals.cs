using Prisarix.Platform.Localization;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Сигналы устройств, установленных в шкаф.
/// </summary>
internal static class MountedSignals
{
    /// <summary>Ключ расположения в шкафу установленного сигнала; <see langword="null"/> для прочих сигналов.</summary>
    public static ArrangedKey? Arranged(this DeviceConnection signal)
        => UnitInstallation.IsMountedInCabinet(signal.Unit) ? ArrangedKey.Of(signal.Node, signal.Unit) : null;

    /// <summary>
    /// Текст строки <paramref name="title"/> с пометкой «в шкафу» для сигнала устройства, установленного в шкаф.
    /// </summary>
    public static string Marked(this DeviceConnection signal, string title)
    {
        Guard.ThrowIf.Argument.IsNull(title, nameof(title));
        // The localized format string must take the title as its placeholder {0}.
        return UnitInstallation.IsMountedInCabinet(signal.Unit)
            ? string.Format(AsuProjectEditorLocalizationDictionary._0_ВШкафу.GetLocalizedString(), title)
            : title;
    }
}
