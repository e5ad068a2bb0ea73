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
    ColumnCase,

    /// <summary> Главное циркуляционное кольцо. </summary>
    HEATING_CIRCULATION_RING,

    /// <summary> Циркуляционное кольцо, не главное. </summary>
    HEATING_NOT_MAIN_CIRCULATION_RING,

    /// <summary> Байпас радиатора. </summary>
    BypassForTi,

    /// <summary> Штуцер. </summary>
    Cross,

    /// <summary> Отвод коллектора. </summary>
    Ident_Main,

    /// <summary> Регистр из гладких труб. </summary>
    StairHeater,

    /// <summary> Загрузка из файла. </summary>
    DownloadIcon,

    /// <summary> Выгружено из файла. </summary>
    ExportedFromFileIcon,

    /// <summary> Предупреждение. </summary>
    Warning
}
