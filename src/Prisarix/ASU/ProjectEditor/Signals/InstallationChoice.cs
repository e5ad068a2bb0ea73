using Prisarix.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>Позиция раскрывающегося списка условий установки: подпись и принятое ею условие.</summary>
public sealed record InstallationChoice(AsuDeviceInstallation Value, string Text)
{
    /// <summary>Позиция с подписью из строкового значения условия.</summary>
    public static InstallationChoice Of(AsuDeviceInstallation value)
        => new(value, EnumManager.GetStringValue(value));
}
