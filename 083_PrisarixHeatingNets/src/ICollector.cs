namespace Prisarix.Heating.Nets;

using System;
using System.ComponentModel;
using Acad;
using Acad.Objects;
using Common.Nets;
using Prisarix.CAE.Model.Markers;
using Data;
using Kit.Reflection;
using Prisarix.Studio.Tree;

/// <summary>
/// Описывает коллектор в тепловой сети. 
/// </summary>
public interface ICollector : IAcadObject, INode, IRefToDb, IItemContainerOwner,
    INotifyPropertyChanged, I3DObjectView, IComparable, IMarkableObject, IExtensionableObject,
    ISaveObject, INetObject, IObjectView
{
    /// <summary> Возвращает ориентацию коллектора в зависимости от выводов </summary>
    Orientation OutputOrientation { get; set; }

    /// <summary> Возвращает или задает признак необходимости 
    /// автоматического изменения размера коллектора.</summary>
    bool AutoResize { get; set; }
}

/// <summary> Перечисление всех изображений модуля. </summary>
public enum Images
{
    /// <summary> Входная точка. </summary>
    inputImage,

    /// <summary> Выходная точка. </summary>
    outputImage,

    /// <summary> Кольцо треугольник. </summary>
    mainRing,

    /// <summary> Малое кольцо. </summary>
    smallRing,

    /// <summary> Котёл (колонна). </summary>
    ColumnCase
}
