using System;
using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Data;

namespace Prisarix.Acad
{
    /// <summary>
    /// An object of the design model that lives in the drawing (see <see cref="AcadObject"/>): its
    /// id, its place in the tree of objects (parent, children, owners), its title, its data in the
    /// drawing, and the change events it raises.
    /// </summary>
    public interface IAcadObject
    {
        /// <summary> Идентификатор объекта </summary>
        GlobalId AcId { get; set; }

        /// <summary> Заголовок объекта </summary>
        string TitleName { get; set; }

        /// <summary>
        /// The titles of this object and its parents, joined by the separator.
        /// </summary>
        string GetFullTitleName(string separator);

        /// <summary>
        /// Access to the object's data in the drawing.
        /// </summary>
        IObjectData GetDataAccess();

        /// <summary>
        /// Tooltip text of the object; the mark index picks the part of the object under the cursor.
        /// </summary>
        string GetObjectTooltip(int selectionMarkIndex = 0);

        /// <summary>
        /// True while the object is being written or read.
        /// </summary>
        bool SerializationInProgress { get; set; }

        void NotifyPropertyChanged(string name);

        /// <summary> Дочерние объекты </summary>
        ObservableCollectionAcadObject ContentList { get; }

        void BeginUpdateChildren();

        void EndUpdateChildren();

        void AddChild(IAcadObject child);

        void RemoveChild(IAcadObject child);

        void RemoveAllChildren();

        void MoveChildrenToOtherObject(IAcadObject otherObj);

        void UpChild(IAcadObject child);

        void DownChild(IAcadObject child);

        List<T> GetChildren<T>() where T : class;

        List<T> GetChildren<T>(Type objType) where T : class;

        List<T> GetChildrenRecursively<T>() where T : class;

        T GetChild<T>() where T : class;

        List<T> GetExtensions<T>();

        /// <summary>
        /// Takes the id and reads the object's data from the drawing.
        /// </summary>
        void Attach(GlobalId id);

        void Load();

        void Save();

        void Modify();

        void Delete();

        /// <summary>
        /// Whether the object still exists in the drawing.
        /// </summary>
        bool IsObjectAlive { get; }

        /// <summary> Запись БД, связанная с объектом </summary>
        IDbObject Db { get; }

        /// <summary> Главный владелец: верхний объект дерева </summary>
        IAcadObject MainOwner { get; }

        /// <summary> Ближайший владелец - узел сети </summary>
        IAcadNode MainAcadNodeOwner { get; }

        T OwnerWithType<T>() where T : class, IAcadObject;

        GlobalId ParentObjectId { get; set; }

        IAcadObject ParentObject { get; }

        IAcadObject GetParentOfType(Type type);

        IAcadObject GetParent<T>();

        void RenameContent();

        event EventHandler ObjectChanged;

        void OnObjectChanged();

        event EventHandler ObjectStructChanged;

        void OnObjectStructChanged();

        /// <summary>
        /// Raises the change events that were held back while updates were deferred.
        /// </summary>
        void SendCashedEvents();
    }
}
