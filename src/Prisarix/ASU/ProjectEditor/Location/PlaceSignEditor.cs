using System.ComponentModel;
using Prisarix.Kit.PropertyPage;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Редактор УГО: открывает выбор знака для объекта и возвращает выбранный знак, а если свойства
/// объекта не нашлись — прежнее значение.
/// </summary>
public sealed class PlaceSignEditor : IModalEditor
{
    public object? EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor,
        object? value)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeDescriptor);
        // A null current value is rejected, so the property must hold at least an empty
        // identifier.
        Guard.ThrowIf.Argument.IsNull(value);

        var properties = GridValue.PropertiesOf(customTypeDescriptor, propertyDescriptor) as PlaceProperties;
        // The choice dialog writes the sign itself; the return value only re-reads what was
        // stored.
        properties?.ChooseSign();

        // If the descriptor does not resolve to place properties, the old value comes back and
        // nothing is changed.
        return properties?.Sign ?? value;
    }
}
