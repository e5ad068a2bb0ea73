using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using System.ComponentModel;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Common.Nets;
using Prisarix.Et;
using Prisarix.CAE.Db;
using Prisarix.Acad.Localization;
using Prisarix.Studio;
using System.Xml.Serialization;
using System.ComponentModel.Design;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Элемент дерева
    /// </summary>
    internal sealed class ConnNetTreeItem : ItemComposite
    {
        #region соединения сети

        /// <summary>
        ///     Соединения сети
        /// </summary>
        [NotNull]
        public List<EtConnNetItem> ConnNetItems { get; } = new List<EtConnNetItem>();

        #endregion

        #region конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ConnNetTreeItem" />.
        /// </summary>
        /// <param name="connNetItem">Соединение электрической сети</param>
        /// <param name="showObjectsOnPlanDelegate">Делегат открытия плана</param>
        /// <param name="buildRecursive">Строить рекурсивно</param>
        public ConnNetTreeItem(EtConnNetItem connNetItem, [CanBeNull] ShowObjectsOnPlanDelegate showObjectsOnPlanDelegate, bool buildRecursive)
        {
            // The delegate is stored before the null check, so even an empty item keeps it. A null
            // item then has no connections and shows empty text.
            ShowObjectsOnPlan = showObjectsOnPlanDelegate;

            if (connNetItem == null)
            {
                return;
            }

            // The first connection is the one whose events are subscribed here. FreeEvents
            // unsubscribes through ConnNetItems[0], so this order must be kept even after merged
            // sections are appended.
            ConnNetItems.Add(connNetItem);

            // Подписка на события Объекта лиспа
            var itemObject = connNetItem.ItemObject as IAcadObject;
            if (itemObject != null)
            {
                itemObject.PropertyChanged += ItemObjectOnPropertyChanged;
            }

            // Слушать событие редактируемого объекта, если он реализует INotifyPropertyChanged
            if (connNetItem.PropertyObject is INotifyPropertyChanged inpc)
            {
                inpc.PropertyChanged += PropertyObjectOnPropertyChanged;
            }

            // Build runs only after the subscriptions are in place. Merged cable sections added
            // during the build get no subscriptions of their own.
            Build(buildRecursive);
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ConnNetTreeItem" /> с рекурсивным построением.
        /// </summary>
        /// <param name="connNetItem">Соединение электрической сети</param>
        /// <param name="showObjectsOnPlanDelegate">Делегат открытия плана</param>
        public ConnNetTreeItem(EtConnNetItem connNetItem, [CanBeNull] ShowObjectsOnPlanDelegate showObjectsOnPlanDelegate)
            : this(connNetItem, showObjectsOnPlanDelegate, true)
        {
        }

        /// <summary>
        /// Вычисляет глубину элемента в дереве
        /// </summary>
        public int CalculateDepth()
        {
            int res = 0;
            IItem item = this;
            while (item.Parent != null)
            {
                ++res;
                item = item.Parent;
            }
            return res;
        }

        #endregion

        #region реализация интерфейса INotifyPropertyChanged

        #region EventHandler

        /// <summary>
        /// Обработчик события <see cref="INotifyPropertyChanged.PropertyChanged"/> редактируемого объекта.
        /// </summary>
        /// <param name="sender">Objects that raised the event.</param>
        /// <param name="propertyChangedEventArgs">Аргументы события.</param>
        private void PropertyObjectOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs == null)
            {
                return;
            }

            // Only these two property names change the displayed text; other property changes do
            // not refresh the tree.
            if (propertyChangedEventArgs.PropertyName == "Marking" ||
                propertyChangedEventArgs.PropertyName == "TreeText")

            {
                OnTextChanged();
            }
        }

        /// <summary>
        /// Обработчик события <see cref="INotifyPropertyChanged.PropertyChanged"/> объекта лиспа.
        /// </summary>
        /// <param name="sender">Objects that raised the event.</param>
        /// <param name="propertyChangedEventArgs">Аргументы события.</param>
        private void ItemObjectOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs == null)
            {
                return;
            }

            if (propertyChangedEventArgs.PropertyName == "TreeText")
            {

                OnTextChanged();
            }
        }

        /// <summary>
        /// Отписывает обработчики событий этого элемента и всех дочерних элементов
        /// </summary>
        public void FreeEvents()
        {
            // Guarded because FreeItemObject and FreePropertyObject index ConnNetItems[0], which
            // would throw on an item built with a null connection.
            if (ConnNetItems.Count > 0)
            {
                FreeItemObject();
                FreePropertyObject();
            }

            // Recurses into children so the whole subtree stops listening. Call this before
            // dropping the tree, or the source objects keep the items alive through their
            // handlers.
            ConnNetTreeItems?.ForEach(t => t.FreeEvents());
        }

        private void FreeItemObject()
        {
            // освобождение подписки на события Объекта лиспа
            var itemObject = ConnNetItems[0].ItemObject as IAcadObject;
            if (itemObject != null)
            {
                itemObject.PropertyChanged -= ItemObjectOnPropertyChanged;
            }
        }

        private void FreePropertyObject()
        {
            // освобождение подписки слушать событие редактируемого объекта, если он реализует INotifyPropertyChanged
            if (ConnNetItems[0].PropertyObject  is INotifyPropertyChanged inpc)
            {
                inpc.PropertyChanged -= PropertyObjectOnPropertyChanged;
            }
        }

        #endregion

        #endregion

        #region методы и функции

        #region Делегаты

        #region ShowObjectsOnPlan Делегат открытия плана

        /// <summary>
        ///     Делегат открытия плана
        /// </summary>
        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set;  }

        #endregion

        #region ShowMenu - отображает контекстное меню

        /// <summary>
        ///     Получает меню для дерева параметров
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var objects = new List<IAcadNode>();


            if (ConnNetItems.Count > 0)
            {
                // Only items of type AcadNode are collected; other item objects are silently
                // skipped, and if none remain the menu entry is not offered.
                objects.AddRange(
                    ConnNetItems
                        .Select(etConnNetItem => etConnNetItem.ItemObject)
                        .OfType<AcadNode>());
            }

            var menu = new List<ContextMenuCommandItem>();

            if (ShowObjectsOnPlan != null && objects.Count > 0)
            {
                var parameterInfo = new ContextMenuCommandItem(
                    "_showOnPlan",
                    CadToolwareLocalizationDictionary.Ds_tm_showonplan.GetLocalizedString(),
                    null,
                    null)
                {
                    ClickDelegate = (e) =>
                    {
                        // The lambda captures the list built above, so a click shows the objects
                        // as they were when the menu was created.
                        ShowObjectsOnPlan(objects);
                    },
                    Image = ObjectLib.WireCommon.Db.Images.Plan
                };
                menu.Add(parameterInfo);
            }
            return menu;
        }

        #endregion

        #region Построение дерева

        private void Build(bool buildRecursive)
        {
            if (buildRecursive)
            {
                // The last connection is passed; it is the first one at build time, since merging
                // only appends.
                BuildRecursive(ConnNetItem);
            }
        }

        #endregion

        #endregion

        #endregion

        #region методы

        /// <summary>
        /// Отображает текст соединения сети.
        /// </summary>
        public override string Text
        {
            get
            {
                // A single connection shows its own text. Several merged sections are summarised
                // by total length and wire, for example "2x" plus the wire name when the cable
                // count is 2, or "-" when no wire is set.
                if (ConnNetItems.Count == 1)
                {
                    return ConnNetItems[0].Text;
                }
                else if (ConnNetItems.Count > 1)
                {
                    var arr = new ElGroupCableArr(ConnNetItems);
                    var lenStr = DoubleParser.ToString(arr.CableLengthProp);
                    var dbWireStr = arr.CustomWire?.DbName ?? "-";
                    if (arr.CableNumber > 1)
                    {
                        dbWireStr = $"{arr.CableNumber}x{dbWireStr}";
                    }

                    if (!string.IsNullOrEmpty(arr.Marking))
                    {
                        //если наименование групповое то выводит следующее
                        // {длина} m, {марка} {СЕЧЕНИе}
                        return string.Format(WireCommonLocalizationDictionary.Prm_tm_custom_rows.GetLocalizedString(), lenStr, arr.Marking, dbWireStr);
                    }
                    else
                    {
                        return string.Format(WireCommonLocalizationDictionary.Prm_tm_roper_ncylema.GetLocalizedString(), lenStr, dbWireStr);
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Картинка для объекта в дереве
        /// </summary>
        public override IEnumerable<Enum> Images => ConnNetItems.Count > 0
            ? new List<Enum>() { ConnNetItem.ItemImage }
            : new List<Enum>();


        /// <summary>
        /// Image and colour come from the last merged section; with no connections there is no
        /// image and the default colour is used.
        /// </summary>
        public override CwColor TextColor => ConnNetItems.Count > 0 ? ConnNetItem.ItemColor : base.TextColor;

        /// <summary>
        /// Построение дерева
        /// </summary>
        /// <param name="currentConnNetItem"></param>
        private void BuildRecursive([NotNull] EtConnNetItem currentConnNetItem)
        {
            //Если за контрольным аппаратом атрибутированный участок то их объединяем
            if (currentConnNetItem.Children.Count == 1 &&
                currentConnNetItem is ElGroupCable etConnNetItem &&
                currentConnNetItem.Children[0].PropertyObject is ElGroupCable)
            {
                // A cable section with exactly one child that is also a cable section is merged
                // into this item instead of getting a child node. The recursion continues from
                // that child, so a chain A→B→C becomes one entry whose children are those of C.
                ConnNetItems.Add(currentConnNetItem.Children[0]);
                BuildRecursive(currentConnNetItem.Children[0]);
            }
            else
            {
                // Для контрольного аппарата
                if (currentConnNetItem is IControlConnectionDevice device && device.ControlConnections != null)
                {
                    // Control connections are added before the ordinary children, so they appear
                    // first in the tree. Both kinds are built recursively through the two-argument
                    // constructor.
                    foreach (var connNetTreeItem in device.ControlConnections
                        .Select(controlItem => new ConnNetTreeItem(
                            connNetItem: controlItem,
                            showObjectsOnPlanDelegate: ShowObjectsOnPlan)))
                    {
                        ConnNetTreeItems.Add(connNetTreeItem);
                    }
                }

                foreach (var connNetTreeItem in currentConnNetItem.Children
                    .Select(connNetItem => 
                        new ConnNetTreeItem(
                            connNetItem: connNetItem,
                            showObjectsOnPlanDelegate: ShowObjectsOnPlan)))
                {
                    ConnNetTreeItems.Add(connNetTreeItem);
                }
            }
        }
        #endregion

        #region элементы дерева

        /// <summary>
        /// Создает коллекцию элементов дерева, которые этот элемент может содержать
        /// </summary>
        /// <returns></returns>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            // The collection is typed to ConnNetTreeItem, and ConnNetTreeItems depends on that
            // cast. With another collection type the cast yields null.
            return new ItemCollection<ConnNetTreeItem>(this);
        }

        /// <summary>
        /// Возвращает элементы дерева
        /// </summary>
        public IItemCollection<ConnNetTreeItem> ConnNetTreeItems => Children as IItemCollection<ConnNetTreeItem>;

        #endregion

        /// <summary>
        /// Соединения сети последнего элемента
        /// </summary>
        [NotNull]
        private EtConnNetItem ConnNetItem => ConnNetItems[ConnNetItems.Count - 1];

        /// <summary>
        /// Объект для редактирования
        /// <para>Если объектов больше одного, то возвращает обертку <see cref="ElGroupCableArr"/></para>
        /// </summary>
        public object PropertyObject
        {
            get
            {
                // Zero connections give null. One feeder is wrapped for the grid. Several merged
                // sections are edited together through ElGroupCableArr, and a new wrapper is
                // created on every read.
                switch (ConnNetItems.Count)
                {
                    case 0:
                        return null;
                    case 1:
                        if (ConnNetItem.PropertyObject is CAE.CaeFider fider)
                        {
                            return CaeConnGroupFiderWrapper.CreateFiderWrapper(fider);
                        }
                        return ConnNetItem.PropertyObject;
                    default:
                        return new ElGroupCableArr(ConnNetItems);
                }

            }
        }

    }
}
