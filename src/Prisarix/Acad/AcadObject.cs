using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ViewParts;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    /// <summary> Acad - объект автокомплекса </summary>
    [Serializable]
    [TypeConverter(typeof(AcadObjectTypeConverter))]
    public abstract class AcadObject : AcadNetNode, IAcadObject, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView,
        IComparable, IMarkableObject, IExtensionableObject, ISaveObject, ICadObjectTransformMatrix
    {
        /// <summary> Идентификатор объекта </summary>
        private GlobalId _acId;

        /// <summary>
        /// Флаг, регистрирующий изменения, сделанные при полном обновлении, когда указано, что на код записи события отложены.
        /// </summary>
        private bool _isObjectChanged;

        /// <summary>
        /// Флаг, регистрирующий изменения, сделанные при полном обновлении, когда указано, что на код записи события отложены.
        /// </summary>
        private bool _isObjectStructChanged;

        /// <summary> Идентификатор родителя </summary>
        private GlobalId _parentObjectId;

        /// <summary> Родитель </summary>
        private IAcadObject _parentObject;

        /// <summary> Ссылка на связанную с объектом запись БД </summary>
        [NonSerialized]
        private IDbObject ? _dbRef;

        /// <summary> Версия формата данных </summary>
        public new const int Version = 2;

        #region Title for propertygrid

        /// <summary>
        /// Default title is the localized "no name" string, so a freshly created object never has a
        /// null title before one is assigned.
        /// </summary>
        private string _titleName = LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.БезИмени);

        /// <summary>
        /// When false, RenameContent leaves child titles alone, and IItemContainerOwner.IsRenaming
        /// reports the same value to the container.
        /// </summary>
        protected bool IsRenamingContent = true;

        /// <summary> Название объекта </summary>
        [UgoProperty]
        [NoteField(Text = CadToolwareLocalizationDictionary.ТитульноеИмя_Обозначение__Выноска_)]
        public virtual string TitleName
        {
            get => _titleName;
            set
            {
                // The field is stored even during serialization; only the UI notifications are
                // held back, so a deserialized object keeps its title.
                _titleName = value;
                if (!SerializationInProgress)
                {
                    // TreeText and Image both derive from the title in the tree view, so they are
                    // announced instead of TitleName itself.
                    NotifyPropertyChanged(nameof(TreeText));
                    NotifyPropertyChanged(nameof(Image));
                }

                // Called outside the serialization check; OnObjectChanged has its own rule and may
                // defer the event while the model is in update mode.
                OnObjectChanged();
            }
        }

        /// <summary> Получить полное название объекта с учётом названий родителей </summary>
        /// <param name="separator"> Разделитель названий </param>
        /// <returns> Полное название объекта </returns>
        public string GetFullTitleName(string separator)
        {
            // Walks up through ParentObject recursively, so the cost grows with tree depth, and a
            // cycle in parent links would not terminate.
            string parentTitle = string.Empty;
            if (ParentObject != null)
            {
                parentTitle = ParentObject.GetFullTitleName(separator);
            }

            // An empty parent title is skipped, so no leading separator appears. Example: parents
            // "A", "" and self "C" with "/" give "/C" only if the middle one is not the root; a
            // root "" with child "C" gives "C".
            if (string.IsNullOrEmpty(parentTitle))
            {
                return TitleName;
            }

            return parentTitle + separator + TitleName;
        }

        #endregion

        protected AcadObject(IAcadNet net)
            : base(net)
        {
            // The child collection is created here and is owned by this object; the collection's
            // Parent is what ParentObject reads first.
            ContentList = new ObservableCollectionAcadObject(this);
        }

        /// <summary> Получить объект управления данными </summary>
        /// <returns> Объект управления данными </returns>
        public IObjectData GetDataAccess() => Net.ObjectDataAccess.GetObjectDataAccess(AcId);

        #region Tooltip

        /// <summary> Получить тултип для объекта </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        protected virtual string GetTooltipString() => LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.ГрафическийОбъект);

        /// <summary>
        /// Base returns an empty suffix; subclasses may vary it by selectionMarkIndex, which
        /// GetObjectTooltip passes through unchanged.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        protected virtual string GetAdditionalTooltipString(int selectionMarkIndex = 0) => string.Empty;

        /// <summary> Получить тултип для объекта </summary>
        public string GetObjectTooltip(int selectionMarkIndex = 0) => GetTooltipString() + GetAdditionalTooltipString(selectionMarkIndex);

        #endregion

        /// <summary> Признак выполнения сериализации объекта </summary>
        public bool SerializationInProgress { get; set; }

        /// <summary> Событие изменения поля объекта </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Уведомить об изменении свойства </summary>
        public void NotifyPropertyChanged(string name)
        {
            // All property notifications are silenced while SerializationInProgress is set, not
            // only those raised from TitleName.
            if (SerializationInProgress)
            {
                return;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #region Child Objects

        /// <summary> Список дочерних объектов </summary>
        [UgoProperty(PrpType = PropertyType.Hidden)]
        public ObservableCollectionAcadObject ContentList { get; private set; }

        /// <summary> Начать пакетное изменение дочерних объектов </summary>
        public void BeginUpdateChildren() => ContentList.BeginUpdate();

        /// <summary> Завершить пакетное изменение дочерних объектов </summary>
        public void EndUpdateChildren() => ContentList.EndUpdate();

        /// <summary> Добавить дочерний объект </summary>
        /// <param name="child"> Дочерний объект </param>
        public void AddChild(IAcadObject child)
        {
            if (child == null)
            {
                return;
            }

            // The child is linked before saving so the saved state of both objects already
            // reflects the new parent link.
            ContentList.Add(child);
            SaveMe();
            // The child is saved as well because its parent reference changed, not only this
            // object's child list.
            child.SaveMe();
            ((IItemContainerOwner)this).ChildAdded(child);
        }

        /// <summary> Удалить дочерний объект </summary>
        /// <param name="child"> Дочерний объект </param>
        public void RemoveChild(IAcadObject child)
        {
            // Delete detaches the child from this list itself, so the later RenameContent sees the
            // list without it.
            child.Delete();
            ((IItemContainerOwner)this).OnChildDeleted();
            ((IItemContainerOwner)this).ChildRemoved(child);
        }

        /// <summary> Удалить всех дочерних объектов </summary>
        public void RemoveAllChildren()
        {
            // A copy is iterated because each child's Delete removes it from ContentList and would
            // invalidate an enumerator over it.
            List<IAcadObject> list = new();
            list.AddRange(ContentList);
            foreach (IAcadObject child in list)
            {
                child.Delete();
            }

            // Clear also resets Parent on any entries Delete did not remove, for example children
            // whose AcId is null and which Delete skips.
            ContentList.Clear();
            SaveMe();
            ((IItemContainerOwner)this).ChildrenRemoved();
        }

        /// <summary> Переместить дочерние объекты в другой объект </summary>
        /// <param name="otherObj"> Объект, в который перемещаются дочерние объекты </param>
        public void MoveChildrenToOtherObject(IAcadObject otherObj)
        {
            if (otherObj == null)
            {
                return;
            }

            // Items are copied out first; clearing resets their Parent so AddChild on the target
            // can set it anew.
            List<IAcadObject> list = ContentList.ToList();
            ContentList.Clear();
            // Uses Save, not SaveMe, so this path saves with the first flag true; SaveMe passes
            // false.
            Save();
            foreach (IAcadObject child in list)
            {
                // The target receives the children in their original order; a null target returns
                // before anything is cleared.
                otherObj.AddChild(child);
            }
        }

        #endregion

        #region AcadObject

        /// <summary> Идентификатор объекта </summary>
        public GlobalId AcId
        {
            get => _acId;
            set => _acId = value;
        }

        /// <summary> Изменить внутренние данные объекта на основе уже сохранённых данных из БД </summary>
        public virtual void Attach(GlobalId id)
        {
        }

        /// <summary> Загрузить свойства объекта из базы </summary>
        public virtual void Load()
        {
        }

        /// <summary> Сохранить свойства объекта </summary>
        public virtual void Save()
        {
            // An object without an identifier has no database record, so saving is skipped
            // silently.
            if (AcId.IsNull)
            {
                return;
            }

            Net.SaveObject(this, true, AcId.paperId);
        }

        #endregion

        /// <summary> Пометить объект как изменённый в репозитории модели </summary>
        public void Modify()
        {
            if (AcId.IsNull)
            {
                return;
            }

            ((IModelRepositoryInternal)Net.ModelObjects).ModifyObject(this);
        }

        /// <summary> Удалить объект </summary>
        public void Delete()
        {
            // Objects without an identifier were never registered, so nothing is deleted or
            // notified for them.
            if (AcId.IsNull)
            {
                return;
            }

            // The parent is captured before detaching, since ParentObject reads the collection
            // link that the removal clears.
            IAcadObject oldParent = ParentObject;
            if (oldParent != null)
            {
                // Удаляем себя из списка родителя если нужно
                AcadComplex ownerComplex = oldParent as AcadComplex;
                if (ownerComplex != null)
                {
                    // A complex keeps its members by ObjectId rather than in ContentList, so the
                    // GlobalId is translated before removal.
                    ObjectId objectId = Net.ObjectDataAccess.GetObjectIdByGlobalId(AcId);
                    ownerComplex.RemoveObjectFromComplex(objectId);
                }
                else
                {
                    oldParent.ContentList.Remove(this);
                }
            }

            Net.ObjectFactory.Delete(this);
            // Runs after the factory deletion and recurses into children, so the whole subtree
            // gets OnDelete and leaves the repository.
            OnThisDelete();
            if (oldParent != null)
            {
                // The former parent is saved last so its stored child list no longer contains this
                // object.
                oldParent.SaveMe();
            }
        }

        /// <summary> Вызывается встроенными методами при удалении объекта и его дочерних объектов </summary>
        private void OnThisDelete()
        {
            // Subclass cleanup runs before master-slave links and children are torn down, so
            // overrides still see the subtree.
            OnDelete();
            if (this is AcadMasterSlaveObject obj)
            {
                obj.Master = null;
                obj.RemoveAll();
            }

            // Children stay in ContentList here; only their delete hooks run and they are removed
            // from the repository.
            foreach (IAcadObject co in ContentList)
            {
                AcadObject ao = (AcadObject)co;
                // The cast throws for a child that is not an AcadObject; the null check covers
                // only null entries.
                ao?.OnThisDelete();
            }

            ((IModelRepositoryInternal)Net.ModelObjects).RemoveNetNode(this);
        }

        #region Parents

        /// <summary> Объект хоста </summary>
        public IAcadObject MainOwner
        {
            get
            {
                // Returns this object itself when it has no parent.
                IAcadObject currentObject = this;
                while (currentObject.ParentObject != null)
                {
                    currentObject = currentObject.ParentObject;
                }

                return currentObject;
            }
        }

        /// <summary> Ближайший объект (сам объект или его родитель), являющийся <see cref="IAcadNode" /> </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.ГлавныйОбъект)]
        public IAcadNode MainAcadNodeOwner
        {
            get
            {
                // Checks this object first, so an IAcadNode is its own owner; null means no node
                // anywhere up the chain.
                IAcadNode owner = this as IAcadNode;
                if (owner != null)
                {
                    return owner;
                }

                IAcadObject currentObject = this;
                while (currentObject.ParentObject != null)
                {
                    currentObject = currentObject.ParentObject;
                    owner = currentObject as IAcadNode;
                    if (owner != null)
                    {
                        return owner;
                    }
                }

                return null;
            }
        }


        /// <summary> Родительский объект указанного типа </summary>
        /// <typeparam name="T"> Тип объекта </typeparam>
        public T OwnerWithType<T>()
            where T : class, IAcadObject
        {
            // Starts at this object, so a match on this object's own type returns this rather than
            // an ancestor.
            IAcadObject parent = this;
            while (parent != null)
            {
                T result = parent as T;
                if (result != null)
                {
                    return result;
                }

                parent = parent.ParentObject;
            }

            return null;
        }

        #endregion

        #region Observer

        /// <summary>
        /// Событие уведомления наблюдателей о том, что объект изменён.
        /// </summary>
        /// <remarks> Во время полного обновления событие <see cref="ObjectChanged" /> может вызываться отложенно. </remarks>
        public event EventHandler ObjectChanged;

        /// <summary>
        /// Вызвать событие <see cref="ObjectChanged"/>.
        /// ВАЖНО: Метод уведомляет об изменении объекта всегда вне зависимости от факторов обработки событий.
        /// </summary>
        public void OnObjectDirectChanged()
        {
            ObjectChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Вызвать событие <see cref="ObjectChanged"/>.
        /// ВАЖНО: Метод иногда может действовать на отдалении - если между вызовами объекта выполняется update события.
        /// Чтобы сделать оповещающий код действующим моментально, можно использовать метод <see cref="OnObjectDirectChanged"/>.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public void OnObjectChanged()
        {
            // Only registered objects defer: while the model is in update mode the change is
            // recorded and delivered later by SendCashedEvents.
            if (!AcId.IsNull && Net.ModelObjects.IsUpdateMode)
            {
                _isObjectChanged = true;
            }
            else
            {
                ObjectChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary> Событие уведомления наблюдателей о том, что объект изменил свою структуру (добавлены/удалены дочерние объекты). </summary>
        public event EventHandler ObjectStructChanged;

        /// <summary>
        /// Вызвать событие <see cref="ObjectStructChanged"/>.
        /// ВАЖНО: Метод уведомляет об изменении объекта всегда вне зависимости от факторов обработки событий.
        /// </summary>
        protected void OnObjectDirectStructChanged()
        {
            ObjectStructChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Вызвать событие <see cref="ObjectStructChanged"/>.
        /// ВАЖНО: Метод иногда может действовать на отдалении - если между вызовами объекта выполняется update события.
        /// Чтобы сделать оповещающий код действующим моментально, можно использовать метод <see cref="OnObjectDirectStructChanged"/>.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public virtual void OnObjectStructChanged()
        {
            // Same deferral rule as OnObjectChanged, using its own flag so both kinds of event can
            // be pending at once.
            if (!AcId.IsNull && Net.ModelObjects.IsUpdateMode)
            {
                _isObjectStructChanged = true;
            }
            else
            {
                ObjectStructChanged?.Invoke(this, EventArgs.Empty);
            }

            // On a server, or when the application type cannot be read, propagation stops here and
            // parents get no structure event.
            try
            {
                if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Server)
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            // Every ancestor is notified in turn, so one child change raises structure events all
            // the way to the root.
            IAcadObject parentObject = ParentObject;
            if (parentObject == null)
            {
                return;
            }

            parentObject.OnObjectStructChanged();
        }

        /// <summary> Отправить события об изменении вне полного обновления. </summary>
        public void SendCashedEvents()
        {
            // Each pending event is raised at most once however many changes were recorded during
            // the update.
            if (_isObjectChanged)
            {
                ObjectChanged?.Invoke(this, EventArgs.Empty);
            }

            if (_isObjectStructChanged)
            {
                ObjectStructChanged?.Invoke(this, EventArgs.Empty);
            }

            // Flags are cleared after raising, so handlers that change the object again during
            // this call set flags that are then dropped.
            _isObjectChanged = false;
            _isObjectStructChanged = false;
        }

        #endregion


        #region Events

        /// <summary>
        /// Вызывается встроенным методом при удалении объекта и его дочерних объектов
        /// Использовать вместо EventTheEnd
        /// </summary>
        protected virtual void OnDelete()
        {
        }

        #endregion

        /// <summary> Сгенерировать событие изменения картинки для PropertyGrid </summary>
        protected void OnPropertyGridImageChanged()
        {
            NotifyPropertyChanged(nameof(Image));
        }

        #region Object relationship methods

        /// <summary> Идентификатор родительского объекта </summary>
        public GlobalId ParentObjectId
        {
            get
            {
                // The live collection link wins; the stored identifier is used only for an object
                // not attached to a parent in memory.
                IAcadObject parent = ContentList.Parent;
                if (parent == null)
                {
                    return _parentObjectId;
                }

                return parent.AcId;
            }
            set => _parentObjectId = value;
        }

        /// <summary> Родительский объект </summary>
        public IAcadObject ParentObject
        {
            get
            {
                // The cached field is overwritten on every read, so it never outlives a detach
                // from the collection.
                _parentObject = ContentList.Parent;
                if (_parentObject != null)
                {
                    return _parentObject;
                }

                if (_parentObjectId.IsNull)
                {
                    return null;
                }

                // Falls back to opening the parent by stored identifier, which can return null if
                // the net cannot open it.
                _parentObject = Net.OpenObject(_parentObjectId);
                return _parentObject;
            }
        }


        /// <summary> Получить родительский объект заданного типа </summary>
        /// <param name="type"> Тип искомого объекта </param>
        /// <returns> Родительский объект заданного типа </returns>
        public IAcadObject GetParentOfType(Type type)
        {
            // A null type throws; otherwise this object itself matches before any parent is
            // checked.
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            if (type.IsInstanceOfType(this))
            {
                return this;
            }

            return ParentObject?.GetParentOfType(type);
        }

        /// <summary> Родительский объект указанного типа </summary>
        /// <typeparam name="T"> Тип объекта </typeparam>
        public IAcadObject GetParent<T>()
        {
            if (this is T tObject)
            {
                return this;
            }

            return ParentObject?.GetParent<T>();
        }

        #endregion

        #region IItemContainerOwner

        /// <summary>
        /// Deleting a child renumbers the remaining siblings so their names stay sequential.
        /// </summary>
        void IItemContainerOwner.OnChildDeleted() => RenameContent();

        /// <summary> Переименовать всех детей </summary>
        public void RenameContent()
        {
            // Numbering starts at 1. Example: default name "Item" and three children give "Item1",
            // "Item2", "Item3".
            int childNumber = 0;
            if (!IsRenamingContent)
            {
                return;
            }

            // Each child's own ContentNameDef is used, and assigning ContentName sets its
            // TitleName, which raises its change events.
            foreach (IItemContainerOwner icOwner in ContentList)
            {
                childNumber++;
                icOwner.ContentName = icOwner.ContentNameDef + childNumber;
            }
        }

        string IItemContainerOwner.ContentNameDef => ContentNameDefault;

        /// <summary> Имя по умолчанию </summary>
        protected virtual string ContentNameDefault => LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.БезИмени);

        string IItemContainerOwner.ContentName
        {
            get => TitleName;
            set => TitleName = value;
        }

        /// <summary>
        /// The count before adding, so for three children the suggested name is "3".
        /// </summary>
        string IItemContainerOwner.NewContentName => ContentList.Count.ToString();

        #endregion

        #region IItemContainerOwner methods

        /// <summary> Сохранить себя в БД </summary>
        public virtual void SaveMe()
        {
            if (AcId.IsNull)
            {
                return;
            }

            // Same as Save except the first flag passed to SaveObject is false.
            Net.SaveObject(this, false, AcId.paperId);
        }

        bool IItemContainerOwner.IsRenaming => IsRenamingContent;

        public virtual string TreeText
        {
            get => TitleName;
            set => TitleName = value;
        }

        public virtual Enum Image => null;

        public virtual CwColor TextColor => CwSystemColors.ControlTextBrushColor;

        void IItemContainerOwner.ChildAdded(IItemContainerOwner child)
        {
            // Children must belong to the same net as this object; a mismatch throws after the
            // child was already added and saved.
            if (child is IAcadObject o && o.Net != Net)
            {
                throw new Exception("Add child to object from other net");
            }

            OnObjectStructChanged();
        }

        void IItemContainerOwner.ChildRemoved(IItemContainerOwner child)
        {
            OnObjectStructChanged();
        }

        void IItemContainerOwner.ChildrenRemoved()
        {
            OnObjectStructChanged();
        }

        /// <summary> Поднять ребёнка на один уровень вверх. </summary>
        /// <param name="child"> Ребёнок.</param>
        public void UpChild(IAcadObject child)
        {
            int index = GetChildIndex(child);
            // Index 0 is already first and -1 means not a child; both are left unchanged.
            if (index <= 0)
            {
                return;
            }

            IAcadObject item = ContentList[index];
            ContentList.Remove(item);
            // After removing at index, inserting at index - 1 swaps the item with its previous
            // neighbour.
            ContentList.Insert(index - 1, item);
            SaveMe();
            OnObjectStructChanged();
        }

        /// <summary> Опустить ребёнка на один уровень вниз. </summary>
        /// <param name="child"> Ребёнок.</param>
        public void DownChild(IAcadObject child)
        {
            int index = GetChildIndex(child);
            // The last item and non-children are left in place; index Count - 1 has no following
            // neighbour.
            if (index >= ContentList.Count - 1 || index < 0)
            {
                return;
            }

            IAcadObject item = ContentList[index];
            ContentList.Remove(item);
            ContentList.Insert(index + 1, item);
            SaveMe();
            OnObjectStructChanged();
        }

        private int GetChildIndex(IAcadObject child) => ContentList.IndexOf(child);

        #endregion

        #region Children of Type

        /// <summary> Получить всех дочерних объектов указанного типа </summary>
        /// <typeparam name="T"> Тип объектов </typeparam>
        /// <returns> Список дочерних объектов </returns>
        public List<T> GetChildren<T>() where T : class
        {
            List<T> list = new();
            for (int i = 0; i < ContentList.Count; i++)
            {
                IAcadObject cadObject = ContentList[i];
                T objT = cadObject as T;
                if (objT != null)
                {
                    list.Add(objT);
                }
            }

            return list;
        }

        /// <summary>
        /// Получает дочерние объекты указанных типов рекурсивно, корректно обрабатывая ситуацию, когда графы объектов могут друг-друга пересекать.
        /// </summary>
        /// <typeparam name="T"> Тип объектов.</typeparam>
        public List<T> GetChildrenRecursively<T>()
            where T : class
        {
            // The list grows while it is traversed, giving a breadth-first walk; the Contains
            // check keeps shared or cyclic subtrees from looping forever.
            List<IAcadObject> list = GetChildren<IAcadObject>();
            for (int i = 0; i < list.Count; i++)
            {
                List<IAcadObject> subChild = list[i].GetChildren<IAcadObject>();
                // Contains is linear, so large trees cost quadratic time.
                list.AddRange(subChild.Where(t => !list.Contains(t)));
            }

            // Filtering happens after the walk, so children of non-matching objects are still
            // searched.
            return list.OfType<T>().ToList();
        }

        /// <summary> Получить всех дочерних объектов указанного типа </summary>
        /// <typeparam name="T1"> Тип объектов </typeparam>
        /// <typeparam name="T2"> Тип объектов </typeparam>
        /// <returns> Список дочерних объектов </returns>
        protected List<T1> GetChildren<T1, T2>()
            where T1 : class where T2 : class, T1
        {
            List<T1> list = new();
            for (int i = 0; i < ContentList.Count; i++)
            {
                IAcadObject cadObject = ContentList[i];
                // Only T2 instances are collected, but the result is typed as the wider T1.
                T2 objT = cadObject as T2;
                if (objT != null)
                {
                    list.Add(objT);
                }
            }

            return list;
        }

        /// <summary> Получить дочерние объекты указанного типа </summary>
        /// <typeparam name="T"> Класс или интерфейс </typeparam>
        /// <param name="objType"> Тип объектов </param>
        /// <returns> Список дочерних объектов </returns>
        public List<T> GetChildren<T>(Type objType)
            where T : class
        {
            Guard.ThrowIf.Argument.IsNull(objType, nameof(objType));
            List<T> list = new();
            for (int i = 0; i < ContentList.Count; i++)
            {
                IAcadObject cadObject = ContentList[i];
                // Both filters must pass: the runtime type and the generic type T.
                if (!objType.IsInstanceOfType(cadObject))
                {
                    continue;
                }

                T objT = cadObject as T;
                if (objT != null)
                {
                    list.Add(objT);
                }
            }

            return list;
        }

        /// <summary> Получить первого дочернего объекта указанного типа </summary>
        /// <typeparam name="T"> Класс или интерфейс </typeparam>
        /// <returns> Дочерний объект </returns>
        public T GetChild<T>()
            where T : class
        {
            foreach (IAcadObject child in ContentList)
            {
                T t = child as T;
                if (t != null)
                {
                    return t;
                }
            }

            return null;
        }

        #endregion

        #region Extension

        /// <summary> Получить первого дочернего объекта указанного типа </summary>
        /// <typeparam name="T"> Класс или интерфейс </typeparam>
        /// <returns> Дочерний объект </returns>
        public T GetExtension<T>()
            where T : class
        {
            // Extensions are stored as children, so the first child of type T is the extension.
            return GetChild<T>();
        }

        /// <summary> Получить первого дочернего объекта указанного типа </summary>
        /// <typeparam name="T"> Класс или интерфейс </typeparam>
        /// <returns> Дочерний объект </returns>
        public bool TryGetExtension<T>([NotNullWhen(true)] out T extension)
            where T : class
        {
            extension = GetExtension<T>();
            return extension != null;
        }

        /// <summary> Получить расширение указанного типа. </summary>
        /// <param name="extensionType"> Тип расширения. </param>
        /// <returns> Расширение указанного типа, или <see langword="null"/> - если расширение указанного типа у объекта отсутствует. </returns>
        public object GetExtension(Type extensionType)
        {
            Guard.ThrowIf.Argument.IsNull(extensionType, nameof(extensionType));

            // Returns the first matching child, or null if none; with several matches only the
            // first counts.
            return ContentList.FirstOrDefault(extensionType.IsInstanceOfType);
        }

        /// <summary> Получить все существующие расширения объекта.</summary>
        /// <typeparam name="T"> Базовый тип расширения.</typeparam>
        /// <returns> Коллекция найденных расширений.</returns>
        public List<T> GetExtensions<T>()
        {
            // Extension types come from a registry keyed by this object's runtime type; types with
            // no matching child are dropped.
            List<Type> extensionTypes = TypeExtensionUtils.ExtensionTypesService.GetExtensionTypes(this.GetType());
            return extensionTypes.Select(GetExtension).Where(extension => extension != null).OfType<T>().ToList();
        }

        #endregion

        /// <summary> Существует ли объект в БД </summary>
        public bool IsObjectAlive => Net.ObjectDataAccess.IsObjectAlive(AcId);

        #region IRefToDb Members

        /// <summary> Создать пустую копию связанного объекта базы данных </summary>
        /// <returns> Пустая копия связанного объекта базы данных </returns>
        protected virtual IDbObject EmptyDbRef()
        {
            // Subclasses backed by a database record must override this; the interface getter
            // turns the exception into null.
            string message = "Method CreateDbRef not implemented in " + GetType().Name;
            throw new Exception(message);
        }

        /// <summary>Создать пустую копию связанного объекта базы данных</summary>
        /// <returns>Пустая копия связанного объекта базы данных</returns>
        IDbObject IRefToDb.EmptyDbRef
        {
            get
            {
                try
                {
                    return EmptyDbRef();
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary> Получить REF на связанный объект базы данных </summary>
        IDbObject IRefToDb.RefToDb
        {
            get
            {
                try
                {
                    // Turns off the throw in the base GetDbId so an unoverridden type is detected
                    // by the -2 return instead.
                    _doThrowException = false;
                    // -2 is the base GetDbId marker for "not overridden"; such objects have no
                    // database record.
                    if (GetDbId() == -2)
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    // Restored in finally so later direct GetDbId calls throw again even if an
                    // override threw here.
                    _doThrowException = true;
                }

                // DbRef is read outside the try, so exceptions from loading propagate to the
                // caller.
                return DbRef;
            }
        }

        /// <summary> Получить тип объекта в базе данных </summary>
        public Type Type => GetType();

        /// <summary> Признак, выкидывать ли ошибку, если не переопределён метод <see cref="GetDbId"/> </summary>
        private bool _doThrowException = true;

        /// <summary> Получить id объекта в базе данных </summary>
        protected virtual int GetDbId()
        {
            // Only RefToDb switches this off; in every other caller an unoverridden GetDbId
            // throws.
            if (!_doThrowException)
            {
                return -2;
            }

            string message = "Method GetDbId not implemented in " + GetType().Name;
            throw new Exception(message);
        }

        /// <summary> Полученить REF на связанный объект базы данных </summary>
        /// <returns> REF на связанный объект базы данных </returns>
        public IDbObject Db => DbRef;

        /// <summary> Ссылка на связанный с объектом объект базы данных </summary>
        public IDbObject DbRef
        {
            get
            {
                int dbId = GetDbId();
                // The cached record is reused only while its id still matches; a changed id forces
                // a reload.
                if (_dbRef != null && _dbRef.DbId == dbId)
                {
                    return _dbRef;
                }

                LoadDbObject(dbId);

                return _dbRef;
            }
        }

        /// <summary> Загрузить объект из БД </summary>
        /// <param name="dbId"> Id загружаемого объекта </param>
        private void LoadDbObject(int dbId)
        {
            // Cleared first, so if EmptyDbRef returns null the result is null rather than a stale
            // record.
            _dbRef = null;
            IDbObject empty = EmptyDbRef();
            if (empty != null)
            {
                Type type = empty.GetType();
                IDataObject dataObject = Net.DatabaseObjects.GetDataObject(type, dbId);
                if (dataObject != null)
                {
                    // Null when the found data object is not an IItemObject or holds no IDbObject;
                    // the empty fallback is not used then.
                    _dbRef = (dataObject as IItemObject)?.Object as IDbObject;
                    return;
                }

                // No stored record for this id, so the empty instance stands in.
                _dbRef = empty;
            }
        }

        #endregion

        /// <summary> Сравнивает имена объектов </summary>
        public virtual int CompareTo(object obj)
        {
            if (obj is IAcadObject other)
            {
                // Compares titles with number-aware ordering; any non-object argument, including
                // null, sorts this object first.
                return StringNumberCompareHelper.Compare(TitleName, other.TitleName);
            }

            return -1;
        }

        #region Markers

        /// <summary> Список маркеров, нанесённых на объект </summary>
        [SubProperty(ExceptApplication = new[] { ApplicationTypeEnum.PdmSystem, ApplicationTypeEnum.PdmClient })]
        public virtual MarkersItemObject MarkersItem => new(CwPlatform.ResolveNotNull<IMarkerManager>());

        /// <summary> Получить значение заданного маркера на объекте </summary>
        /// <param name="marker"> Маркер, для которого необходимо найти значение </param>
        /// <returns> Найденное значение маркера </returns>
        public virtual MarkerValue GetMarkerValue(IMarker marker)
        {
            // Markers and MarkersValues are parallel lists: the value id for a marker sits at the
            // same index.
            int index = Markers.IndexOf(marker.Id);
            // Guards against the value list being shorter than the marker list.
            if (index < 0 || index >= MarkersValues.Count)
            {
                return null;
            }

            return marker.MarkerValues.FirstOrDefault(mv => mv.Id == MarkersValues[index]);
        }

        /// <summary> Установить значение маркера </summary>
        /// <param name="marker"> set значение для этого маркера </param>
        /// <param name="value"> Новое значение, устанавливаемое для указанного маркера </param>
        public virtual void SetMarkerValue(IMarker marker, MarkerValue? value)
        {
            int index = Markers.IndexOf(marker.Id);
            if (index < 0)
            {
                // Removing a marker that is not set is a no-op apart from the save below.
                if (value != null)
                {
                    Markers.Add(marker.Id);
                    MarkersValues.Add(value.Id);
                }
            }
            else
            {
                if (value == null)
                {
                    // Both lists lose the same index so they stay aligned.
                    Markers.RemoveAt(index);
                    MarkersValues.RemoveAt(index);
                }
                else
                {
                    MarkersValues[index] = value.Id;
                }
            }

            // Saved even when nothing changed.
            SaveMe();
        }


        public virtual void CopyMarkersFromObjectIfEmpty(IMarkableObject otherObject)
        {
            // Copies only when at least one list is empty; a list that is non-empty alone is
            // replaced.
            if (Markers.Any() && MarkersValues.Any())
            {
                return;
            }

            // The other object's lists are copied, so later edits on one object do not show on
            // the other.
            Markers = otherObject.Markers?.ToList();
            MarkersValues = otherObject.MarkersValues?.ToList();
            SaveMe();
        }

        /// <summary> Список ID маркеров, нанесённых на объект </summary>
        [UgoProperty]
        public virtual List<int> Markers
        {
            get => _markers;
            set => _markers = value;
        }

        /// <summary> Список ID разрешённых подсказок каждого из маркеров, нанесённых на объект </summary>
        [UgoProperty]
        public virtual List<int> MarkersValues
        {
            get => _markersValues;
            set => _markersValues = value;
        }

        private List<int> _markers = new();

        private List<int> _markersValues = new();

        #endregion


        /// <summary>
        /// Метод, отвечающий за предоставление комплекса графических примитивов, которые необходимо отобразить в 3D.
        /// </summary>
        /// <returns> Набор графических примитивов, которые необходимо отобразить в 3D. </returns>
        [SuppressMessage("ReSharper", "ReplaceSubstringWithRangeIndexer")]
        public List<IViewPart> Get3DView()
        {
            // Order is own graphics, then sub-objects, then additional parts; consumers get them
            // in this order.
            List<IViewPart> result = new();
            result.AddRange(GetGraphic3DView());
            result.AddRange(GetSubObjectGraphics());
            result.AddRange(GetAdditionalGraphics());
            return result;
        }

        /// <summary>
        /// Provider with 3D-graphics and other useful for 3d graphics information
        /// </summary>
        protected virtual IDbGraphicProvider DbGraphicProvider
        {
            [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
            get
            {
                try
                {
                    // Any failure reaching the record yields null, meaning no database graphics.
                    return ((IRefToDb)this).RefToDb as IDbGraphicProvider;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary> Вычислить набор графических примитивов, описывающих объект в 3D </summary>
        /// <returns> Коллекция графических примитивов, описывающих объект в 3D </returns>
        private List<IViewPart> GetGraphic3DViewParts()
        {
            List<IViewPart> customParts;
            // Graphics defined in code take precedence over the database graphics.
            if (TryGetCustomGraphic(out customParts))
            {
                return customParts;
            }

            return GetDbGraphicViewParts();
        }

        /// <summary>
        /// Попытка использовать 3d-графику, зашитую в код-класса. Если получается воспользоваться - вернёт true, и
        /// информацией из произведённых действий можно будет воспользоваться через parameter viewParts. В противном
        /// случае метод вернёт false, и parameter viewParts можно не рассматривать.
        /// </summary>
        /// <param name="viewParts"> out: коллекция графических примитивов, составляющих графику по умолчанию. </param>
        /// <returns> Удалось ли использовать кастомную графику. </returns>
        [SuppressMessage("ReSharper", "VirtualMemberNeverOverridden.Global")]
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        protected virtual bool TryGetCustomGraphic(out List<IViewPart> viewParts)
        {
            viewParts = new List<IViewPart>();
            return false;
        }

        private List<IViewPart> GetDbGraphicViewParts()
        {
            List<IViewPart> result = new();
            IDbGraphicProvider provider = DbGraphicProvider;
            if (provider == null)
            {
                return result;
            }

            IDbGraphic dbGraphic = provider.Db3dView;
            // Missing or empty database graphics give an empty list, which lets GetGraphic3DView
            // fall back to the default parts.
            if (dbGraphic?.GraphicView == null || dbGraphic.GraphicView.Entities.IsEmpty())
            {
                return result;
            }

            ICadObjectTransformMatrix matrix = this;
            var part = new GraphicsViewPart(
                matrix.Get3DBindAlphaToUgoOrientation(),
                matrix.Get3DAlphaRotation(),
                matrix.Get3DBetaRotation(),
                matrix.Get3DGammaRotation());
            string blockName = provider.GetViewBlockName();
            part.GraphicsNameId = blockName;
            part.Center = matrix.Get3DObjectPosition();
            // With AutoSelectSize the view is scaled through the provider; otherwise the stored
            // entities are used as they are.
            part.GraphicsEntities = dbGraphic.AutoSelectSize
                ? dbGraphic.GraphicView.GetScaledView3D(provider).Entities
                : dbGraphic.GraphicView.Entities;
            string layerName = Get3DObjectLayer();
            // An empty layer name leaves the part's layer unchanged.
            if (!string.IsNullOrEmpty(layerName))
            {
                part.LayerName = layerName;
            }

            result.Add(part);
            return result;
        }


        /// <summary> Вычислить набор графических примитивов, описывающих данный объект, и сдвинутых в нужном месте </summary>
        /// <returns> Коллекция графических примитивов, описывающих данный объект </returns>
        protected virtual List<IViewPart> GetGraphicDefaultViewParts()
        {
            List<IViewPart> list = new();
            return list;
        }

        /// <summary> Вычислить набор графических примитивов, описывающих подобъекты данного объекта, и сдвинутых в нужном месте </summary>
        /// <returns> Коллекция графических примитивов, описывающих подобъекты данного объекта </returns>
        protected virtual List<IViewPart> GetSubObjectGraphics()
        {
            return new List<IViewPart>();
        }

        /// <summary>
        /// Вычислить набор графических примитивов, описывающих подобъекты данного объекта, не связанные с графическим
        /// представлением <see cref="IAcadObject" />, сдвинутых в нужном месте
        /// </summary>
        /// <returns> Коллекция графических примитивов, описывающих подобъекты данного объекта </returns>
        protected virtual List<IViewPart> GetAdditionalGraphics()
        {
            return new List<IViewPart>();
        }

        /// <summary>
        /// Метод, отвечающий за рассчет и предоставление комплекса графических примитивов, относящихся к данному объекту.
        /// При этом сам объект не обязан являться графическим.
        /// </summary>
        /// <returns> Набор графических примитивов, которые необходимо отобразить. </returns>
        protected internal List<IViewPart> GetGraphic3DView()
        {
            var parts = GetGraphic3DViewParts();
            // Empty parts are dropped before the check, so a list of only empty parts also falls
            // back to the default parts.
            parts.RemoveAll(x => x.IsEmpty);
            if (parts.Count != 0)
            {
                return parts;
            }

            parts = GetGraphicDefaultViewParts();
            parts.RemoveAll(x => x.IsEmpty);
            return parts;
        }

        /// <summary> Получить имя слоя для отображения 3D-графики из свойства 3DObjectLayer. </summary>
        /// <returns> Имя слоя для отображения. Пустая строка, если не задано. </returns>
        public virtual string Get3DObjectLayer()
        {
            return string.Empty;
        }

        /// <summary>
        /// Explicit interface members forward to the virtual methods, so overrides in subclasses
        /// also drive the transform matrix.
        /// </summary>
        Point3d ICadObjectTransformMatrix.Get3DObjectPosition()
        {
            return Get3DObjectPosition();
        }

        bool ICadObjectTransformMatrix.Get3DBindAlphaToUgoOrientation()
        {
            return Get3DBindAlphaToUgoOrientation();
        }

        double ICadObjectTransformMatrix.Get3DAlphaRotation()
        {
            return Get3DAlphaRotation();
        }

        double ICadObjectTransformMatrix.Get3DBetaRotation()
        {
            return Get3DBetaRotation();
        }

        double ICadObjectTransformMatrix.Get3DGammaRotation()
        {
            return Get3DGammaRotation();
        }

        /// <summary> Get position for object graphic in 3D </summary>
        /// <returns> position for object graphic in 3D </returns>
        public virtual Point3d Get3DObjectPosition()
        {
            // Base position is the default point; graphic subclasses override it.
            return new Point3d();
        }

        /// <summary> Get value - bound 3d alpha to ugo orientation </summary>
        /// <returns> bound 3d alpha to ugo orientation </returns>
        protected virtual bool Get3DBindAlphaToUgoOrientation()
        {
            // Base behaviour binds alpha to the symbol orientation with all rotations zero.
            return true;
        }

        /// <summary> Get 3d alpha rotation </summary>
        /// <returns> Get 3d alpha rotation </returns>
        protected virtual double Get3DAlphaRotation()
        {
            return 0.0;
        }

        /// <summary> Get 3d beta rotation </summary>
        /// <returns> Get 3d beta rotation </returns>
        protected virtual double Get3DBetaRotation()
        {
            return 0.0;
        }

        /// <summary> Get 3d gamma rotation </summary>
        /// <returns> Get 3d gamma rotation </returns>
        protected virtual double Get3DGammaRotation()
        {
            return 0.0;
        }
    }
}
