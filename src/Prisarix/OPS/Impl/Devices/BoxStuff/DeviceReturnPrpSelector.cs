using Prisarix.Kit.Editors;
using ISelect = Prisarix.Kit.Editors.ISelectObjectEditorSelector;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

/// <summary>Класс реализляющий выбор устройства для коробки (редактее свойства устройства - возврат)</summary>
public class DeviceReturnPrpSelector : ISelect
{
    private readonly OpsBoxContactGroup _box;

    public DeviceReturnPrpSelector(OpsBoxContactGroup box)
    {
        _box = box;
    }

    /// <summary>
    /// Like the device selector, but forwards to SelectDeviceReturnPrp and returns its result even
    /// when it is null.
    /// </summary>
    public object Select()
    {
        return _box.SelectDeviceReturnPrp()!;
    }
}
