using System.ComponentModel;
using Prisarix.CAE.Model.Markers;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad;

/// <summary> Описывает объект со свойствами маркеров.</summary>
public sealed class MarkersItemObject : ItemComposite, IItemObject, ICategoryProvider, INotifyPropertyChanged
{
    private readonly IMarkerManager? _markerManager;
    /// <summary> Описание типа объекта </summary>
    public IItemType ItemType { get; } = new MarkersItemType();

    /// <summary> Конструктор по умолчанию. </summary>
    public MarkersItemObject()
    {
    }

    /// <summary> Конструктор. </summary>
    public MarkersItemObject(IMarkerManager markerManager)
    {
        _markerManager = markerManager;
        // The manager itself becomes the wrapped object. With the default constructor, Object
        // stays null and no properties are built.
        Object = markerManager;
        BuildItemType();
    }


    private void BuildItemType()
    {
        var i = 0;
        // Property order follows the manager's marker order, starting at 0: the first marker gets
        // 0, the third gets 2.
        foreach (var marker in _markerManager!.Markers)
        {
            ItemType.ItemPropertes.Add(new MarkerItemProperty(marker, i++));
        }
    }

    /// <summary> Метод сохранения объекта.</summary>
    /// <param name="objectToSave">Объект для сохранения. Если не указан, то будет использован Object для сохранения.</param>
    public void SaveObject(object? objectToSave)
    {
    }

    /// <summary>
    /// Оборачиваемый объект
    /// </summary>
    public object Object { get; }

    /// <summary> Завершить обновление </summary>
    public void StopUpdate()
    {
    }

    /// <summary> Начать обновление </summary>
    public void BeginUpdate()
    {
    }
}
