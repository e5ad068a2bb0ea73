using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Common.Nets;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects;

namespace Prisarix.Acad;

/// <summary>
/// Base contract for every object in the plugin hierarchy: children, parent and owner lookup,
/// storage and change notification.
/// </summary>
public interface
    IAcadObject : INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IComparable, IMarkableObject,
    IExtensionableObject, ISaveObject, INetObject
{
    #region Properties
    /// <summary>
    /// The selection mark index defaults to 0, so callers with no mark get the tooltip for the
    /// first mark.
    /// </summary>
    string GetObjectTooltip(int selectionMarkIndex = 0);

    /// <summary>
    /// Overload that filters children by a runtime type as well as by the generic type parameter.
    /// </summary>
    List<T> GetChildren<T>(Type objType) where T : class;

    /// <summary>
    /// Get children of specified type
    /// </summary>
    /// <typeparam name="T">Child type</typeparam>
    List<T> GetChildren<T>() where T : class;

    /// <summary>
    /// Get children of specified type recursively
    /// </summary>
    /// <typeparam name="T">Child type</typeparam>
    /// <returns>List of children</returns>
    List<T> GetChildrenRecursively<T>() where T : class;

    /// <summary>
    /// Get first child of specified type
    /// </summary>
    /// <typeparam name="T">Child type</typeparam>
    /// <returns>Found child</returns>
    T GetChild<T>() where T : class;

    IObjectData GetDataAccess();

    /// <summary>
    /// Title name of object
    /// </summary>
    [UgoProperty]
    [NoteField(Text = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.ТитульноеИмя_Обозначение__Выноска_)]
    string TitleName { get; set; }

    /// <summary>
    /// Ugo Image Index
    /// </summary>
    Enum Image { get; }

    /// <summary>
    /// Id object in Autocad Space
    /// </summary>
    GlobalId AcId { get; set; }

    /// <summary>
    /// List of child objects
    /// </summary>
    [UgoProperty(PrpType = PropertyType.Container)]
    ObservableCollectionAcadObject ContentList { get; }

    /// <summary>
    /// Parent object.
    /// </summary>
    IAcadObject ParentObject { get; }

    /// <summary>
    /// Returns the base object contract rather than T, so callers still cast the result.
    /// </summary>
    IAcadObject GetParent<T>();

    /// <summary>
    /// Associated Core.
    /// </summary>
    [NoteField(Text = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.ГлавныйОбъект)]
    IAcadNode MainAcadNodeOwner { get; }

    /// <summary>
    /// Owner (Complex, Complex structure)
    /// </summary>
    IAcadObject MainOwner { get; }

    /// <summary>
    /// Unlike GetParent, the result here is already typed as T.
    /// </summary>
    T OwnerWithType<T>() where T : class, IAcadObject;

    /// <summary>
    /// Set while the object is being serialized, so code running during that phase can tell it
    /// apart from ordinary edits.
    /// </summary>
    bool SerializationInProgress { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// Save this object
    /// </summary>
    void SaveMe();

    /// <summary>
    /// Add child object.
    /// </summary>
    /// <param name="child"></param>
    void AddChild(IAcadObject child);

    /// <summary>
    /// Modify and Delete act on the object in the drawing; IsObjectAlive reports whether it still
    /// exists in the workspace.
    /// </summary>
    void Modify();
    void Delete();

    /// <summary>
    /// Get full title name.
    /// It's concatenation of title name of this object and all its owners.
    /// </summary>
    /// <param name="separator">Separator for concatenation.</param>
    string GetFullTitleName(string separator);

    /// <summary>
    /// Raised after children are added, removed or reordered, as opposed to OnObjectChanged for
    /// changes to the object itself.
    /// </summary>
    void OnObjectStructChanged();

    /// <summary>
    /// try to get parent of type cad object an return it 
    /// </summary>
    IAcadObject GetParentOfType(Type type);

    void Load();
    void OnObjectChanged();
    /// <summary>
    /// UpChild and DownChild move a child one place within ContentList, so the order of children is
    /// meaningful.
    /// </summary>
    void RemoveChild(IAcadObject child);
    void UpChild(IAcadObject child);
    void DownChild(IAcadObject child);
    #endregion
        
    /// <summary>
    /// The object is not deleted from the WorkSpace
    /// </summary>
    bool IsObjectAlive { get; }

    /// <summary>
    /// For interface compatibility.
    /// </summary>
    IDbObject DbRef { get; }

    /// <summary>
    /// Поиск и возвращение всех расширений объекта указанного типа.
    /// </summary>
    /// <typeparam name="T">Тип.</typeparam>
    /// <returns>Список с расширениями или пустой список, если расширения не найдены.</returns>
    List<T> GetExtensions<T>();

    /// <summary>
    /// BeginUpdateChildren and EndUpdateChildren should be called as a pair around a batch of child
    /// changes.
    /// </summary>
    void BeginUpdateChildren();
    void EndUpdateChildren();

    void NotifyPropertyChanged(string name);

    event EventHandler ObjectChanged;
    event EventHandler ObjectStructChanged;

    /// <summary> Delete all children serage objects</summary>
    void RemoveAllChildren();

    /// <summary>
    /// Binds this object to an existing drawing entity by id.
    /// </summary>
    void Attach(GlobalId id);
}
