using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using static Prisarix.ObjectLib.ASU.Db.Catalog.Devices.AsuDeviceExtensions;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Links;

/// <summary>
/// Модельные свойства <see cref="DeviceLinkTreeItem">подключения устройства</see>.
/// </summary>
public sealed class DeviceLinkProperties : CableProperties
{
    /// <summary>
    /// Сторона подключения устройства.
    /// </summary>
    private readonly LinkSide _side;

    /// <summary>
    /// Создание модельных свойств подключения устройства.
    /// </summary>
    /// <param name="side">Сторона подключения устройства, чьи модельные свойства нужны.</param>
    /// <param name="cable">Поля кабеля, идущего в подключение устройства.</param>
    public DeviceLinkProperties(LinkSide side, CableFields cable)
    {
        // The cable fields are stored as given; only the side is required.
        Guard.ThrowIf.Argument.IsNull(side);
        _side = side;
        Cable = cable;
    }

    /// <summary>
    /// Представление устройства, к чьему подключению относятся эти описания.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Устройство, ReadOnly = true)]
    public string Device => _side.Here.Title();

    /// <summary>
    /// Метка разъёма, к которому идёт подключение. Пусто, если разъём не указан.
    /// </summary>
    [PropertyOrder(2)]
    [Property(Text = AsuDbLocalizationDictionary.Разъем, ReadOnly = true)]
    public string Connection => _side.Slot?.Label ?? string.Empty;

    /// <summary>
    /// Тип подключения разъёма. Пусто, если разъём не указан.
    /// </summary>
    [PropertyOrder(3)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ТипПодключения, ReadOnly = true)]
    public string ConnectionType => _side.Slot?.Connection.ConnectionType().DisplayTitle() ?? string.Empty;

    /// <summary>
    /// Представление стороны устройства, к которой идёт подключение.
    /// </summary>
    [PropertyOrder(4)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.ПодключеноК, ReadOnly = true)]
    public string LinkedTo => DeviceLinkTreeItem.TitleOf(_side);
}
