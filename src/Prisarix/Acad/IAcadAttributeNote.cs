using System;
using System.ComponentModel;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad;

/// <summary>
/// This interface covers a drawing note with typed modes. The PropertyVisible filters read
/// NoteType, IsOutLine and IsMLineColumnLimited.
/// </summary>
public interface IAcadAttributeNote :
    IAcadObject,
    INode,
    IRefToDb,
    IItemContainerOwner,
    INotifyPropertyChanged,
    I3DObjectView,
    IComparable,
    IMarkableObject,
    IExtensionableObject,
    ISaveObject,
    INetObject
{
    /// <summary>
    /// Принимает значения - TRUE или FALSE или пусто
    /// </summary>
    bool IsAutoUpdate {get;}

    /// <summary>
    /// Тип элемента - регламентированный тип
    /// </summary>
    NoteModeType NoteType { get; set; }

    /// <summary>
    /// Обводка. Только для надписей типа NOTE_MLINE
    /// </summary>
    bool IsOutLine { get; set; }

    /// <summary>
    /// Ограничение по колонке. Только для типа NOTE_MLINE (Page/View) и подтипов Line и End
    /// </summary>
    bool IsMLineColumnLimited { get; set; }
}
