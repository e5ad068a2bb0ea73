/*
 * Select hands the choice to the contact group given at construction and returns its
 * SelectDevicePrp result unchanged.
 */
using Prisarix.Kit.Editors;
using ISelect = Prisarix.Kit.Editors.ISelectObjectEditorSelector;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

/// <summary>Класс реализляющий выбор устройства для корбки</summary>
public class DevicePrpSelector : ISelect
{
    private readonly OpsBoxContactGroup _box;

    public DevicePrpSelector(OpsBoxContactGroup box)
    {
        _box = box;
    }

    public object Select()
    {
        return _box.SelectDevicePrp()!;
    }
}
