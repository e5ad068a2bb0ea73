using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.CAE.Model.Markers;
using Prisarix.Reflection;
using Prisarix.Utils;
using TypeConverter = System.ComponentModel.TypeConverter;


namespace Prisarix.Acad;

/// <summary> Описывает объект - маркеры.</summary>
public sealed class MarkersItemType : ItemType
{
    /// <summary> Список свойств объекта. </summary>
    public override List<IItemProperty> ItemPropertes { get; } = new();

    /// <summary> Конструктор по умолчанию. </summary>
    public MarkersItemType()
    {
        // The name is fixed to the type name, so every instance has the same name.
        Name = nameof(MarkersItemType);
    }

    /// <summary> Редактор объекта. </summary>
    public override object? Editor
    {
        get => null;
        set { }
    }

    /// <summary> Тип </summary>
    public override Type Type => typeof(IMarker);

    /// <summary> Конвертор типов. </summary>
    public override TypeConverter TypeConverter
    {
        // A new converter is returned on every read, and assignments are ignored, so the converter
        // cannot be replaced.
        get => new ExpandableObjectConverter();
        set { }
    }

    /// <summary> Сравнение текста категорий для группировки. </summary>
    public override Comparison<string> CategoryComparison => StringNumberCompareHelper.Compare;
}
