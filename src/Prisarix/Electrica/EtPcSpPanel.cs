/*
 * Shows three panes side by side: a tree of connected objects, a tree of power calculation
 * results, and a property grid. Selecting a node in the first tree puts its object into the grid.
 * For a fider this is its CalcResult, and for a property wrapper it is the wrapped object. If that
 * object is an IPowerCalcObject, the panel subscribes to its OnRecalculate and fills the middle
 * tree with its maximum calculation data. Only one such object is subscribed at a time, and the
 * subscription is dropped on a new selection and in Dispose. Edits made in the grid save the
 * object of the first tree's selected node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using EtNode = Prisarix.ObjectLib.WireCommon.EtModel.EtNode;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Панель для отображения состава и расчета потерь напряжения.
    /// </summary>
    public class EtPcSpPanel : UserControl, IEtTab, ISelectedBoardSettable
    {
        /// <summary>
        /// Флаг видимости.
        /// </summary>
        /// <value>Значение.</value>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Выбранный узел в дереве подключённых объектов.
        /// </summary>
        private EtNode _connectedObjectsTreeSelectedNode;

        /// <summary>
        /// Обработчик события о необходимости перерасчета.
        /// Регистрирует в cвойство <see cref="_powerCalcObj"/>.
        /// </summary>
        private readonly EventHandler _powerRecalculateHandler;

        /// <summary>
        /// Объект, по которому ведется перерасчет.
        /// По этому объекту регистрируется обработчик <see cref="_powerRecalculateHandler"/> события о необходимости перерасчета.
        /// </summary>
        private IPowerCalcObject _powerCalcObj;

        /// <summary>
        /// Designer-created fields. components is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private SplitContainer splitContainer1;
        private Prisarix.ObjectLib.WireCommon.EtModel.ConnectedObjTreeControl _connectedObjTreeControl;
        private SplitContainer splitContainer2;
        private Prisarix.Studio.Forms.TreeControl _pcTree;
        private Prisarix.Studio.Forms.PropertyGridControl _propertyGrid;

        public EtPcSpPanel()
        {
            InitializeComponent();

            // The wiring has to follow InitializeComponent, because the controls do not exist
            // before it runs.
            _connectedObjTreeControl.TreeControl.SelectedItemChanged += TreeControl_SelectedItemChanged;
            _pcTree.SelectedItemChanged += _pcTree_SelectedItemChanged;
            // Kept in a readonly field so that subscribing and unsubscribing always refer to this
            // one delegate.
            _powerRecalculateHandler = _powerCalcObj_OnRecalculate;

            // This must come after InitializeComponent, which sets VisibilityFilter to null and
            // would overwrite an earlier assignment.
            _pcTree.VisibilityFilter = VisibleFilter;

            _propertyGrid.PropertyGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        }

        /// <summary>
        /// Saves the object of the connected-objects tree's selected node, not the object shown in
        /// the grid, which may be a calculation result or a wrapped object. Nothing is saved when
        /// the node's object is not an ISaveObject.
        /// </summary>
        private void OnPropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            ((_connectedObjTreeControl.TreeControl.SelectedItem as EtNode)?.Object as ISaveObject)?.Save();
        }

        #region Настройки

        /// <summary>
        /// Passes straight through to the connected-objects tree control; the panel keeps no copy
        /// of its own.
        /// </summary>
        public IAcadNet AcadNet
        {
            get => _connectedObjTreeControl.AcadNet;
            set => _connectedObjTreeControl.AcadNet = value;
        }

        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan
        {
            get => _connectedObjTreeControl.ShowObjectsOnPlan;
            set => _connectedObjTreeControl.ShowObjectsOnPlan = value;
        }

        #endregion

        /// <summary>
        /// Обработчик события смены выбранной записи в дереве <see cref="_pcTree"/>
        /// </summary>
        private void _pcTree_SelectedItemChanged(object sender, EventArgs e)
        {
            // выбранный узел
            if (!(_pcTree.SelectedItem is EtPowerCalcItem pcItem))
            {
                // A selection that is not an EtPowerCalcItem leaves the grid showing what it had
                // before.
                return;
            }

            PropGridSelectObject(pcItem);
        }

        /// <summary>
        /// Обрабатывает событие выбора в дереве подключённых объектов в Et MEP проекте.
        /// </summary>
        private void TreeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            if ((_connectedObjTreeControl.TreeControl.SelectedItem as EtNode) is not { } item)
            {
                return;
            }

            // Choosing the same node again (by Equals) keeps the current grid object and
            // recalculation subscription unchanged.
            if (_connectedObjectsTreeSelectedNode is { } && _connectedObjectsTreeSelectedNode.Equals(item))
            {
                // ничего не меняем
                return;
            }

            _connectedObjectsTreeSelectedNode = item;

            var obj = item.Object;

            // дополнительная обработка фидера, результатом расчета
            // будет объект фидера, а не wrapper фидера
            if (obj is ElFider esnFider)
            {
                PropGridSelectObject(esnFider.CalcResult);
            }
            else
            {
                // если объект узла является PropertyWrapper'ом, то отображаем обернутый объект
                if ((item.Object as IEtPropertyObjectWrp) is { } wrapper)
                {
                    // obj is replaced here, so both the grid and the IPowerCalcObject check below
                    // use the wrapped object rather than the wrapper.
                    obj = wrapper.PropertyWrapper;
                }

                PropGridSelectObject(obj);
            }

            // перепривязываемся к объекту-расчетчику

            if (_powerCalcObj is { })
            {
                // The previous object is unsubscribed before being replaced, so its later
                // recalculations stop redrawing this panel's tree.
                _powerCalcObj.OnRecalculate -= _powerRecalculateHandler;
            }

            if (!(obj is IPowerCalcObject pcObj))
            {
                // объекта, по которому можно перерасчитать нет
                // ничего не выбрано, ничего не показываем
                _powerCalcObj = null;

                // Clears the calculation tree so it does not keep results from the previous
                // object.
                _pcTree.ClearTree();
            }
            else
            {
                _powerCalcObj = pcObj;
                _powerCalcObj.OnRecalculate += _powerRecalculateHandler;

                // Shows the current maximum calculation data right away, without waiting for the
                // first OnRecalculate.
                SetPowerCalcObject(_powerCalcObj.GetPowerCalculations().GetMaxCalculationData());
            }
        }

        /// <summary>
        /// Обработчик события необходимости перерасчета.
        /// </summary>
        private void _powerCalcObj_OnRecalculate(object sender, EventArgs e)
        {
            // Guards against a recalculation that arrives after the field was cleared on
            // reselection or in Dispose.
            if (_powerCalcObj is null)
            {
                return;
            }

            SetPowerCalcObject(_powerCalcObj.GetPowerCalculations().GetMaxCalculationData());
        }

        private void SetPowerCalcObject(IItem etPowerCalcItem)
        {
            // The tree is rebuilt from scratch each time. A null item leaves it empty, and
            // ExpandAll still runs.
            _pcTree.ClearTree();

            if (etPowerCalcItem is { })
            {
                _pcTree.AddRoot(etPowerCalcItem);
            }

            _pcTree.ExpandAll();
        }

        /// <summary>
        /// Устанавливает выбранный объект в PropertyGrid.
        /// </summary>
        /// <param name="obj">Объект.</param>
        private void PropGridSelectObject(object obj)
        {
            _propertyGrid.SelectObject(obj);
        }

        #region Методы

        /// <summary>
        /// Фильтр видимости для списка состава расчета потерь напряжения.
        /// </summary>
        /// <param name="item">Элемент.</param>
        /// <returns><see langword="true"/>, если видимый.</returns>
        private bool VisibleFilter(IItem item)
        {
            // пьём видимость только от корневых узлов
            // дальше видимость берут потомки
            if (item is not EtPowerCalcItem pcItem)
            {
                // Items other than EtPowerCalcItem are always visible, so only EtPowerCalcItem
                // nodes can be hidden, through their IsVisible.
                return true;
            }

            return pcItem.IsVisible;
        }

        #endregion

        /// <summary>
        /// Forwards the list of boards that are not selected to the connected-objects tree control.
        /// </summary>
        public void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames)
            => _connectedObjTreeControl.SetSelectedBoard(notSelectedBoardNames);


        #region Реализация интерфейса IEtTab

        /// <summary>
        /// The tab caption comes from the localization dictionary each time it is read.
        /// </summary>
        string IEtTab.Text => CaeProjectLocalizationDictionary.Unp.GetLocalizedString();

        UserControl IEtTab.Control => this;

        IAcadNet IEtTab.AcadNet
        {
            get => AcadNet;
            set => AcadNet = value;
        }

        public event EventHandler Close;

        void IEtTab.OnTabClose()
        {
            // Raises Close with this panel as the sender; nothing happens when there are no
            // subscribers.
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both selection-path members forward to the connected-objects tree, so the path describes
        /// that tree's selection only.
        /// </summary>
        public GlobalId[] GetSelectedPath() => _connectedObjTreeControl.GetSelectedPath();

        public void SetSelectedItemByGlobalIds(GlobalId[] path)
        {
            _connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing here means the calculation object stops holding a reference to this
            // panel through the handler.
            if (disposing && _powerCalcObj is { })
            {
                _powerCalcObj.OnRecalculate -= _powerRecalculateHandler;
                _powerCalcObj = null;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: splitContainer1 holds the connected-objects tree on its left and
        /// splitContainer2 on its right, and splitContainer2 holds the calculation tree and the
        /// property grid.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            splitContainer1 = new SplitContainer();
            _connectedObjTreeControl = new Prisarix.ObjectLib.WireCommon.EtModel.ConnectedObjTreeControl();
            splitContainer2 = new SplitContainer();
            _pcTree = new Prisarix.Studio.Forms.TreeControl();
            _propertyGrid = new Prisarix.Studio.Forms.PropertyGridControl();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            SuspendLayout();
            //
            // splitContainer1
            //
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(_connectedObjTreeControl);
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new Size(487, 417);
            splitContainer1.SplitterDistance = 161;
            splitContainer1.TabIndex = 0;
            //
            // _connectedObjTreeControl
            //
            _connectedObjTreeControl.AcadNet = null;
            _connectedObjTreeControl.Dock = DockStyle.Fill;
            _connectedObjTreeControl.Location = new Point(0, 0);
            _connectedObjTreeControl.Name = "_connectedObjTreeControl";
            _connectedObjTreeControl.Size = new Size(161, 417);
            _connectedObjTreeControl.TabIndex = 0;
            //
            // splitContainer2
            //
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(_pcTree);
            splitContainer2.Panel2.Controls.Add(_propertyGrid);
            splitContainer2.Size = new Size(322, 417);
            splitContainer2.SplitterDistance = 163;
            splitContainer2.TabIndex = 0;
            //
            // _pcTree
            //
            _pcTree.Dock = DockStyle.Fill;
            _pcTree.ExpandFilter = null;
            _pcTree.VisibilityFilter = null;
            _pcTree.ItemSorter = null;
            _pcTree.Location = new Point(0, 0);
            _pcTree.Name = "_pcTree";
            _pcTree.SelectedItem = null;
            _pcTree.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            _pcTree.ShowImages = true;
            _pcTree.ShowNodeToolTips = true;
            _pcTree.Size = new Size(163, 417);
            _pcTree.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _pcTree.TabIndex = 0;
            //
            // _propertyGrid
            //
            _propertyGrid.Dock = DockStyle.Fill;
            _propertyGrid.Location = new Point(0, 0);
            _propertyGrid.Name = "_propertyGrid";
            _propertyGrid.SelectedObject = null;
            _propertyGrid.SelectedObjects = new object[0];
            _propertyGrid.ShowToolStrip = true;
            _propertyGrid.Size = new Size(155, 417);
            _propertyGrid.TabIndex = 0;
            //
            // EtPcSpPanel
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "EtPcSpPanel";
            Size = new Size(487, 417);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
