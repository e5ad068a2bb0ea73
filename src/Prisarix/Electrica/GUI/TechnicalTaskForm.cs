/*
 * Edits a tree of distribution boards and electrical receivers held by a TechTaskServiceR2. The
 * tree control shows the container root, and the property grid on the right shows whatever the
 * tree selects. Callers construct the form and then call SetData, because most handlers read the
 * _taskSrv and _root fields that SetData fills. Toolbar buttons, drag and drop and the up/down
 * buttons rearrange the items' Children lists directly, and after every selection change only the
 * actions that suit the new selection are enabled. The load calculation writes one chosen result
 * back onto the selected board, and the ways out of the form leave a TechnicalTaskFormResult in
 * DlgRes for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.Data.Localization;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Module.SpViewReport;
using Prisarix.Electrica.Properties;
using Prisarix.Electrica.TechTask;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.GUI
{
    /// <summary>
    /// Its public members form the caller's contract: SetData supplies the tree, and DlgRes,
    /// together with ObjectsToShow or TechnicalEquipToPlan, carries back what the user chose.
    /// </summary>
    public sealed class TechnicalTaskForm : Form
    {
        private readonly IEsnPowerCalcFactory _esnPowerCalcFactory;
        private readonly IElRtmViewService _elRtmViewService;
        private readonly IElPowerReportViewService _elPowerReportViewService;
        /// <summary>
        /// Set once in the constructor. When it is null, SetData builds no filter and hides the
        /// filter check box, and new equipment is created with a null category.
        /// </summary>
        private readonly LoadingCategory? _loadingCategory;
        private TechTaskServiceR2 _taskSrv;
        /// <summary>
        /// After SetData this is the same object as _taskSrv.TeContainer. GetPreviousBoard and
        /// GetNextBoard search only its direct children, and UpdateExcelButton counts its
        /// FullTeList.
        /// </summary>
        private TeContainerR2 _root;
        private TechnicalEquipmentFilter _teFilter;
        /// <summary>
        /// Static, so the filter check box state carries over to the next instance of the form
        /// within the process; the constructor copies it into the check box.
        /// </summary>
        private static bool _isFilter = true;
        /// <summary>
        /// Cancel on each showing, Select from the select button, and ShowObjects or SetOnPlan from
        /// the two delegate methods, which hide the form rather than close it.
        /// </summary>
        internal TechnicalTaskFormResult DlgRes { get; private set; }

        /// <summary>
        /// Для AutoTestWindowHasMinSize, дефолтный конструктор в котором InitializeComponent()
        /// </summary>
        [Obsolete("Только для AutoTestWindowHasMinSize", true)]
        public TechnicalTaskForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Simple mode hides the select and filter controls and labels the close button as plain
        /// closing; any other mode turns it into cancel. If assigning Checked changes the box,
        /// CheckStateChanged fires, and its handler returns early because no filter exists until
        /// SetData runs.
        /// </summary>
        public TechnicalTaskForm(TechnicalFormMode mode, LoadingCategory? loadingCategory)
        {
            InitializeComponent();
            ShowInTaskbar = true;
            _teList.DragAndDrop += TeListDragAndDrop;
            _loadingCategory = loadingCategory;
            _selectButton.Visible = mode != TechnicalFormMode.Simple;
            _isFilteredCheck.Visible = mode != TechnicalFormMode.Simple;
            _isFilteredCheck.Checked = _isFilter;
            _closeButton.Text = mode == TechnicalFormMode.Simple
                ? LocalizationManager.Localize(PlatformLocalizationDictionary.ЗакрытьОкно)
                : LocalizationManager.Localize(PlatformLocalizationDictionary.Отменить);
            // DlgRes is reset to Cancel each time the form becomes visible, so a value left from an
            // earlier Hide/Show cycle does not survive the next showing.
            VisibleChanged += TechnicalTaskFormLoaded;
            _esnPowerCalcFactory = CwPlatform.ResolveNotNull<IEsnPowerCalcFactory>();
            _elRtmViewService = CwPlatform.ResolveNotNull<IElRtmViewService>();
            _elPowerReportViewService = CwPlatform.ResolveNotNull<IElPowerReportViewService>();
        }

        private void TechnicalTaskFormLoaded(object sender, EventArgs e)
        {
            if (Visible)
                DlgRes = TechnicalTaskFormResult.Cancel;
        }

        /// <summary>
        /// Each dragged item is handled on its own against the same target. Dropping onto itself or
        /// onto no item is ignored, and types other than equipment and boards are skipped.
        /// </summary>
        private void TeListDragAndDrop(object sender, Studio.WPF.TreeControl.TreeControl.DragAndDropEventArgs e)
        {
            var target = e.TargetItem;
            foreach (var dragedItem in e.DragedItem)
            {
                if (dragedItem == target || target == null) continue;
                if (dragedItem is TechnicalEquip dragedEquip)
                {
                    DragEquipment(target, dragedEquip);
                }

                if (dragedItem is TechEquipBoard dragedBoard)
                {
                    DragBoard(target, dragedBoard);
                }
            }
        }

        /// <summary>
        /// A board dropped on the root container goes to the top of the root list, and one dropped
        /// on another board becomes that board's first child. Dropped on any other item, it takes
        /// that item's place among its siblings. The ancestor check stops a board from being
        /// dropped inside its own subtree, which would make the board its own ancestor.
        /// </summary>
        private void DragBoard(IItem targetItem, TechEquipBoard draggedBoard)
        {
            if (targetItem is TeContainerR2 container)
            {
                // Dropping a board onto the container it already belongs to leaves its position
                // unchanged.
                if (draggedBoard.Parent == targetItem)
                    return;
                var parent = draggedBoard.Parent;
                parent?.Children.Remove(draggedBoard);
                container.Children.Insert(0, draggedBoard);
                return;
            }

            if (targetItem is TechEquipBoard board)
            {
                if (board == draggedBoard) return;
                if (!CheckParentRelation(board, draggedBoard)) return;
                var parent = draggedBoard.Parent;
                parent?.Children.Remove(draggedBoard);
                board.Children.Insert(0, draggedBoard);
                return;
            }


            var targetParent = targetItem.Parent;
            var draggedParent = draggedBoard.Parent;
            if (targetParent == null) return;
            if (!CheckParentRelation(targetParent, draggedBoard)) return;
            // The index is read before the board is removed from its old parent.
            var targetIndex = targetParent.Children.IndexOf(targetItem);
            draggedParent?.Children.Remove(draggedBoard);
            targetParent.Children.Insert(targetIndex, draggedBoard);
            _teList.SelectedItem = draggedBoard;
        }

        /// <summary>
        /// Walks from target up through Parent to the root and returns false if item is target or
        /// any of its ancestors. Example: with root → B → C, dropping B onto C checks C, then C's
        /// parent B, which equals the dragged board, so the result is false.
        /// </summary>
        private bool CheckParentRelation(IItemComposite target, IItemComposite item)
        {
            if (target == item)
                return false;
            if (target.Parent == null)
                return true;
            return CheckParentRelation(target.Parent, item);
        }

        /// <summary>
        /// Equipment dropped on a board is appended as that board's last child. Dropped on other
        /// equipment, it is inserted at that item's index in its parent. Drops onto the root
        /// container do nothing, and the moved item becomes the selection so the grid follows it.
        /// </summary>
        private void DragEquipment(IItem targetItem, TechnicalEquip draggedEquip)
        {
            if (targetItem is TechEquipBoard equipment)
            {
                var parent = draggedEquip.Parent;
                parent?.Children.Remove(draggedEquip);
                equipment.Children.Add(draggedEquip);
                _teList.SelectedItem = draggedEquip;
            }
            else if (targetItem is TechnicalEquip)
            {
                var targetParent = targetItem.Parent;
                var draggedParent = draggedEquip.Parent;
                if (targetParent == null) return;
                var targetIndex = targetParent.Children.IndexOf(targetItem);
                draggedParent?.Children.Remove(draggedEquip);
                targetParent.Children.Insert(targetIndex, draggedEquip);
                _teList.SelectedItem = draggedEquip;
            }
        }

        /// <summary>
        /// Null is rejected. A filter is built only when a loading category was given, and the
        /// check box visibility is then set from that, replacing the mode-based visibility chosen
        /// in the constructor.
        /// </summary>
        public void SetData(TechTaskServiceR2 taskSrv)
        {
            Guard.ThrowIf.Argument.IsNull(taskSrv, nameof(taskSrv));
            _taskSrv = taskSrv;
            _root = taskSrv.TeContainer;
            _teList.AddRoot(_root);
            // Brings the toolbar state in line with the freshly loaded tree; UpdateExcelButton
            // needs _root, which is assigned above.
            ButtonDisable(_teList.SelectedItem);
            UpdateExcelButton();
            if (_loadingCategory != null)
            {
                TeFilter = new TechnicalEquipmentFilter(_loadingCategory.Value);
                UpdateTreeFilter();
            }

            _isFilteredCheck.Visible = _loadingCategory != null;
            _teList.ExpandAll();
        }

        /// <summary>
        /// The setter pushes the predicate to the tree only when it is non-null, so assigning null
        /// leaves the tree's previous filter in place.
        /// </summary>
        private TechnicalEquipmentFilter TeFilter
        {
            get => _teFilter;
            set
            {
                _teFilter = value;
                if (TeFilter != null) _teList.Filter = TeFilter.Filter;
            }
        }

        /// <summary>
        /// Setting a sort table also resets the tree's own sorting to none and re-expands every
        /// node.
        /// </summary>
        public ISortTableItem SortTable
        {
            get => _teList.SortTable;
            set
            {
                _teList.SortTable = value;
                _teList.Sorting = Studio.WPF.TreeControl.SortOrder.None;
                _teList.ExpandAll();
            }
        }


        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _selectButton_Click(object sender, EventArgs e)
        {
            DlgRes = TechnicalTaskFormResult.Select;
            Close();
        }

        /// <summary>
        /// New equipment comes from the container with the form's loading category and is appended
        /// to the selected item. The button states enable this only while a single board is
        /// selected.
        /// </summary>
        private void _addTEBtn_Click(object sender, EventArgs e)
        {
            var newEquipment = _taskSrv.TeContainer.CreateNew(_loadingCategory);
            ((TechEquipBoard) _teList.SelectedItem).Children.Add(newEquipment);
            UpdateExcelButton();
        }

        /// <summary>
        /// With the root selected, the container adds a new top-level board; with a board selected,
        /// a new board is appended as its child. These are the only two selections that enable the
        /// button.
        /// </summary>
        private void _addRUBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (_teList.SelectedItem is TeContainerR2)
            {
                _taskSrv.TeContainer.AddNewBoard();
            }

            var itemComposite = _teList.SelectedItem as TechEquipBoard;
            if (itemComposite != null)
            {
                var newBoard = TeContainerR2.CreateNewBoard();
                itemComposite.Children.Add(newBoard);
            }
        }

        /// <summary>
        /// Serves both the equipment and the board removal buttons. Each selected piece of
        /// equipment is detached from its parent. A board is removed only when it has no children,
        /// and each non-empty board shows its own message box. The grid and the export button are
        /// refreshed once after the loop.
        /// </summary>
        private void _remBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            var selectedItemList = _teList.SelectedItemList;
            for (int i = 0; i < selectedItemList.Length; i++)
            {
                var item = selectedItemList[i];
                if (item is TechnicalEquip equip)
                {
                    equip.Parent?.Children.Remove(equip);
                    UpdateExcelButton();
                }

                if (item is TechEquipBoard board)
                {
                    if (board.Children.Count == 0)
                    {
                        board.Parent?.Children.Remove(board);
                    }
                    else
                    {
                        CwPlatform.ResolveNotNull<IMessageBox>().Show(
                            ElectricaCoreLocalizationDictionary.НельзяУдалитьЭлементСПодключениями_
                                .GetLocalizedString(),
                            ElectricaCoreLocalizationDictionary.УдалениеЭлемента.GetLocalizedString(),
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }

            UpdatePropertyGrid();
            UpdateExcelButton();
        }

        /// <summary>
        /// Only a single selected piece of equipment is copied. CreateNew(te) builds the copy, a
        /// localized suffix is appended to its label, and it is inserted right after the original;
        /// for example, an original at index 2 puts the copy at index 3.
        /// </summary>
        private void _copyBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (!(_teList.SelectedItem is TechnicalEquip te))
                return;
            var teParent = te.Parent as TechEquipBoard;
            var indexOf = teParent.Children.IndexOf(te);
            var equipment = _taskSrv.TeContainer.CreateNew(te);
            equipment.Label += ElectricaCoreLocalizationDictionary._Копия.GetLocalizedString();
            teParent.Children.Insert(indexOf + 1, equipment);
        }

        /// <summary>
        /// The grid always receives the whole selection. With more than one item selected, only the
        /// removal buttons can be enabled, chosen by the type of the primary SelectedItem.
        /// </summary>
        private void _teList_SelectedItemChanged(object sender, EventArgs e)
        {
            _propertyGrdControl.SelectObjects(_teList.SelectedItemList);
            if (_teList.SelectedItemList.Count() > 1)
            {
                ButtonDisableForMultipleSelect(_teList.SelectedItem);
                return;
            }

            ButtonDisable(_teList.SelectedItem);
        }

        /// <summary>
        /// The static field is updated too, so the next form opens with the same choice.
        /// </summary>
        private void IsFilteredCheckCheckStateChanged(object sender, EventArgs e)
        {
            _isFilter = _isFilteredCheck.Checked;
            UpdateTreeFilter();
        }

        /// <summary>
        /// Weak filters are switched on or off to match the check box before the predicate is
        /// reapplied. When the predicate returns true for the current selection, the same test
        /// SelectedEquip uses to clear the check box, the selection moves to the first root item.
        /// </summary>
        private void UpdateTreeFilter()
        {
            if (TeFilter == null) return;
            TeFilter.IsUseWeakFilters = _isFilter;
            _teList.Filter = TeFilter.Filter;
            if (TeFilter.Filter.Invoke(_teList.SelectedItem))
                _teList.SelectedItem = _teList.RootList.FirstOrDefault();
        }

        /// <summary>
        /// Import runs over the container's full equipment list, after which the grid and the
        /// export button are refreshed.
        /// </summary>
        [UsedImplicitly]
        private void _importBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            var importer = new AdvancedExcelTechTaskImporter(ItemTypeBuilder.GetItemType(typeof(TechnicalEquip)));
            importer.Import(_taskSrv.TeContainer.FullTeList);
            UpdatePropertyGrid();
            UpdateExcelButton();
        }

        /// <summary>
        /// Works on the same full equipment list as import, but no grid or button refresh follows
        /// here.
        /// </summary>
        private void _configureExcelBtn_Click(object sender, EventArgs e)
        {
            var importer = new AdvancedExcelTechTaskImporter(ItemTypeBuilder.GetItemType(typeof(TechnicalEquip)));
            importer.ConfigureTemplates(_taskSrv.TeContainer.FullTeList);
        }

        /// <summary>
        /// Export is skipped without notice when there is no equipment or no Excel generator.
        /// Otherwise the exported data goes to the generator under the localized list title.
        /// </summary>
        private void _exportExcelBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (_taskSrv.TeContainer.FullTeList.Count == 0 )
                return;
            if (Prisarix.Data.AddIn.ExcelGenerator == null)
                return;
            var importer = new AdvancedExcelTechTaskImporter(ItemTypeBuilder.GetItemType(typeof(TechnicalEquip)));
            var data = importer.Export(_taskSrv.TeContainer.FullTeList);
            var localizedString = ElectricaCoreLocalizationDictionary.СписокЭлектроприемников.GetLocalizedString();
            Prisarix.Data.AddIn.ExcelGenerator.Write(data, localizedString);
        }

        /// <summary>
        /// Runs only when a board is selected. Power is calculated for four mode and season pairs,
        /// GetMaxData picks one result, and its values are stored on the board. The installed power
        /// comes from the RTM total when that result holds RTM data, and from Pinst_work otherwise.
        /// </summary>
        private void _calcStripButton_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (_teList.SelectedItem is TechEquipBoard equipBoard)
            {
                var calcDatas = CalculateWorkModes(equipBoard);
                var maxData = calcDatas.GetMaxData();
                equipBoard.Pinst = maxData.IsRtmData ? maxData.RtmData.TotalResult.Pn : maxData.Pinst_work;
                equipBoard.Pcalc = maxData.PcalcResult;
                equipBoard.Qcalc = maxData.QcalcResult;
                equipBoard.Icalc = maxData.IcalcResult;
                equipBoard.Ki = maxData.Kc;
                // ParentForm is set only while the report is shown and is cleared in finally, so
                // it does not keep pointing at this form if the report throws.
                try
                {
                    _elRtmViewService.ParentForm = this;
                    _elPowerReportViewService.ShowPwReport(calcDatas);
                }
                finally
                {
                    _elRtmViewService.ParentForm = null;
                }

                // Reselecting and refreshing the grid shows the new board values.
                _propertyGrdControl.SelectObject(_teList.SelectedItem);
                _propertyGrdControl.RefreshPropertyGrid();
                ButtonDisable(_teList.SelectedItem);
            }
        }

        /// <summary>
        /// The list always has four entries, each season paired with both modes, and the report and
        /// GetMaxData receive them in this order.
        /// </summary>
        private IReadOnlyList<PcData> CalculateWorkModes(TechEquipBoard board)
        {
            return new List<PcData>()
            {
                CalculatePower(board, PowerCalculationMode.MaxIdle, PowerCalculationSeason.Winter),
                CalculatePower(board, PowerCalculationMode.Picking, PowerCalculationSeason.Winter),
                CalculatePower(board, PowerCalculationMode.MaxIdle, PowerCalculationSeason.Summer),
                CalculatePower(board, PowerCalculationMode.Picking, PowerCalculationSeason.Summer),
            };
        }

        /// <summary>
        /// Passes every piece of the board's equipment via TeList, along with the board's input
        /// type, building type and BuildingT11.
        /// </summary>
        private PcData CalculatePower(TechEquipBoard board, PowerCalculationMode calculationMode, PowerCalculationSeason season)
        {
            var teList = board.TeList;
            return _esnPowerCalcFactory.CalculatePower(teList, board.InputType, board.BuildingType, board.BuildingT11, calculationMode, season);
        }

        /// <summary>
        /// Moving focus to the tool strip takes it off the property grid, so an edit still open
        /// there is committed before the tree is changed.
        /// </summary>
        private void SaveChangesInPropertyPage()
        {
            toolStrip1.Focus();
        }

        /// <summary>
        /// A board moves one place up among its siblings and stops at the top. Equipment moves up
        /// within its board; from the first position it is appended to the end of the previous
        /// board in the root list, so the first item of the root's third board ends up last in the
        /// second board. The moved item is reselected afterwards.
        /// </summary>
        private void _upBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (!(_teList.SelectedItem is ItemComposite selectedItem))
                return;
            if (selectedItem is TechEquipBoard board)
            {
                var parent = board.Parent;
                if (parent == null) return;
                var index = parent.Children.IndexOf(board);
                if (index < 1) return;
                parent.Children.Remove(board);
                parent.Children.Insert(index - 1, board);
            }

            if (selectedItem is TechnicalEquip equip)
            {
                if (!(equip.Parent is ItemComposite equipParent))
                    return;
                var index = equipParent.Children.IndexOf(equip);
                if (index < 1)
                {
                    var previousBoard = GetPreviousBoard(equipParent);
                    if (previousBoard == null) return;
                    equipParent.Children.Remove(equip);
                    previousBoard.Children.Add(equip);
                }
                else
                {
                    equipParent.Children.Remove(equip);
                    equipParent.Children.Insert(index - 1, equip);
                }
            }

            _teList.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Mirrors the up move. Equipment in the last position of its board goes to the first
        /// position of the next board in the root list, and nothing happens after the last board.
        /// </summary>
        private void _downBtn_Click(object sender, EventArgs e)
        {
            SaveChangesInPropertyPage();
            if (!(_teList.SelectedItem is ItemComposite selectedItem))
                return;
            if (selectedItem is TechEquipBoard board)
            {
                var parent = board.Parent;
                if (parent == null) return;
                var index = parent.Children.IndexOf(board);
                if (index >= parent.Children.Count - 1) return;
                parent.Children.Remove(board);
                parent.Children.Insert(index + 1, board);
            }

            if (selectedItem is TechnicalEquip equip)
            {
                if (!(equip.Parent is ItemComposite equipParent))
                    return;
                var index = equipParent.Children.IndexOf(equip);
                if (index >= equipParent.Children.Count - 1)
                {
                    var nextBoard = GetNextBoard(equipParent);
                    if (nextBoard == null) return;
                    equipParent.Children.Remove(equip);
                    nextBoard.Children.Insert(0, equip);
                }
                else
                {
                    equipParent.Children.Remove(equip);
                    equipParent.Children.Insert(index + 1, equip);
                }
            }

            _teList.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Looks only in the root's direct children. A parent not found there gives -1 and, like
        /// index 0, yields null.
        /// </summary>
        private ItemComposite GetPreviousBoard(ItemComposite parent)
        {
            var index = _root.Children.IndexOf(parent);
            if (index < 1) return null;
            return _root.Children[index - 1] as ItemComposite;
        }

        /// <summary>
        /// Returns null when the parent is not a direct child of the root or is the last one.
        /// </summary>
        private ItemComposite GetNextBoard(ItemComposite parent)
        {
            var index = _root.Children.IndexOf(parent);
            if (index == -1) return null;
            if (index >= _root.Children.Count - 1) return null;
            return _root.Children[index + 1] as ItemComposite;
        }

        /// <summary>
        /// Clears the grid unless a piece of equipment is the selected item and the root list is
        /// not empty.
        /// </summary>
        private void UpdatePropertyGrid()
        {
            var teSelected = _teList.SelectedItem as TechnicalEquip;
            if (_teList.RootList.Count == 0) teSelected = null;
            if (teSelected == null)
            {
                _propertyGrdControl.SelectObject(null);
            }
            else
            {
                _propertyGrdControl.SelectObject(teSelected);
            }

            _propertyGrdControl.RefreshPropertyGrid();
        }

        /// <summary>
        /// Enabled only while the container's FullTeList holds at least one piece of equipment.
        /// </summary>
        private void UpdateExcelButton()
        {
            _exportExcelBtn.Enabled = _root.FullTeList.Count > 0;
        }

        /// <summary>
        /// Removing boards or removing equipment are the only actions left for a multiple
        /// selection.
        /// </summary>
        private void ButtonDisableForMultipleSelect(IItem obj)
        {
            RestoreButtonsEnabled();
            if (obj is TechEquipBoard)
            {
                _remRUBtn.Enabled = true;
            }

            if (obj is TechnicalEquip)
            {
                _remBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Starts from the all-disabled baseline. The root container allows only adding a board. A
        /// board allows adding equipment and boards, removal and calculation, and moving up or down
        /// only when a sibling exists on that side. Equipment allows copy, remove, select and both
        /// moves, because a move at either end crosses into a neighboring board.
        /// </summary>
        private void ButtonDisable(IItem obj)
        {
            RestoreButtonsEnabled();
            if (obj is TeContainerR2)
            {
                _addRUBtn.Enabled = true;
            }

            if (obj is TechEquipBoard)
            {
                _addBtn.Enabled = true;
                _addRUBtn.Enabled = true;
                _remRUBtn.Enabled = true;
                _calcBtn.Enabled = true;

                var parent = obj.Parent;
                if (parent != null)
                {
                    if (parent.Children.IndexOf(obj) > 0)
                    {
                        _upBtn.Enabled = true;
                    }

                    if (parent.Children.IndexOf(obj) < parent.Children.Count - 1)
                    {
                        _downBtn.Enabled = true;
                    }
                }
            }

            if (obj is TechnicalEquip)
            {
                _copyBtn.Enabled = true;
                _remBtn.Enabled = true;
                _upBtn.Enabled = true;
                _downBtn.Enabled = true;
                _selectButton.Enabled = true;
            }
        }

        /// <summary>
        /// Every action button is disabled except import, which stays enabled whatever the
        /// selection.
        /// </summary>
        private void RestoreButtonsEnabled()
        {
            _addBtn.Enabled = false;
            _remBtn.Enabled = false;
            _addRUBtn.Enabled = false;
            _remRUBtn.Enabled = false;
            _copyBtn.Enabled = false;
            _importBtn.Enabled = true;
            _calcBtn.Enabled = false;
            _upBtn.Enabled = false;
            _downBtn.Enabled = false;
            _selectButton.Enabled = false;
        }


        /// <summary>
        /// Stores the ids of the given nodes and hides the form with the ShowObjects result. When
        /// the caller shows the form again, DlgRes goes back to Cancel.
        /// </summary>
        public void ShowObjectsDelegate(IEnumerable<IAcadNode> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            ObjectsToShow = objects.Select(o => o.AcId).ToList();
            DlgRes = TechnicalTaskFormResult.ShowObjects;
            Hide();
        }

        /// <summary>
        /// Null is rejected. The form is hidden rather than closed, so the caller can read
        /// TechnicalEquipToPlan and show the same form again later.
        /// </summary>
        public void SetOnPlanDelegate(TechnicalEquip technicalEquip)
        {
            Guard.ThrowIf.Argument.IsNull(technicalEquip, nameof(technicalEquip));

            TechnicalEquipToPlan = technicalEquip;
            DlgRes = TechnicalTaskFormResult.SetOnPlan;
            Hide();
        }

        public List<GlobalId> ObjectsToShow { get; set; }
        public TechnicalEquip TechnicalEquipToPlan { get; set; }

        /// <summary>
        /// Reading gives null unless a piece of equipment is the primary selection. Setting an item
        /// for which the filter predicate returns true first unchecks the filter check box. Through
        /// its handler, that turns weak filters off and reapplies the tree filter before the item
        /// is selected.
        /// </summary>
        public TechnicalEquip SelectedEquip
        {
            get => _teList.SelectedItem as TechnicalEquip;
            set
            {
                if (TeFilter != null && TeFilter.Filter(value))
                {
                    _isFilteredCheck.Checked = false;
                }

                _teList.SelectedItem = value;
            }
        }

        /// <summary>
        /// Saves the tree's expand state to the service only when BuildExpandState returns exactly
        /// one entry; any other count stores null.
        /// </summary>
        private void TechnicalTaskForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var expandState = _teList.BuildExpandState<TeSortTableItem>();
            _taskSrv.TeExpand = expandState.Count == 1 ? expandState[0] : null;
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form even while a child control has focus.
        /// </summary>
        private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e != null && e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Passed to SaveFormPosition when it is created, and disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel _buttonPanel;
        private Button _selectButton;
        private Button _closeButton;
        private CheckBox _isFilteredCheck;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private Studio.Forms.TreeControl _teList;
        private ToolStrip toolStrip1;
        private ToolStripButton _addBtn;
        private GroupBox groupBox2;
        private PropertyGridControl _propertyGrdControl;
        private ToolStripButton _remBtn;
        private ToolStripButton _addRUBtn;
        private ToolStripButton _remRUBtn;
        private ToolStripButton _copyBtn;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton _importBtn;
        private ToolStripButton _exportExcelBtn;
        private ToolStripButton _configureExcelBtn;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton _calcBtn;
        private ToolStripButton _upBtn;
        private ToolStripButton _downBtn;
        /// <summary>
        /// Bound to this form through OwnerForm in InitializeComponent.
        /// </summary>
        private SaveFormPosition saveFormPosition;

        /// <summary>
        /// Disposes the component container, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column table with two rows: the tree and the property grid share a
        /// resizable split on top, and a 30-pixel button bar sits below. The tree allows multiple
        /// selection and drag and drop, and both removal buttons share one click handler. The
        /// parameterized constructor turns on ShowInTaskbar, which is set off here. The filter
        /// check box's CheckStateChanged is also wired here, before that constructor assigns
        /// Checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            _buttonPanel = new Panel();
            _closeButton = new Button();
            _selectButton = new Button();
            _isFilteredCheck = new CheckBox();
            splitContainer1 = new SplitContainer();
            groupBox1 = new GroupBox();
            _teList = new Studio.Forms.TreeControl();
            toolStrip1 = new ToolStrip();
            _addBtn = new ToolStripButton();
            _remBtn = new ToolStripButton();
            _copyBtn = new ToolStripButton();
            _upBtn = new ToolStripButton();
            _downBtn = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            _addRUBtn = new ToolStripButton();
            _remRUBtn = new ToolStripButton();
            _calcBtn = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            _importBtn = new ToolStripButton();
            _exportExcelBtn = new ToolStripButton();
            _configureExcelBtn = new ToolStripButton();
            groupBox2 = new GroupBox();
            _propertyGrdControl = new PropertyGridControl();
            saveFormPosition = new SaveFormPosition(components);
            toolStripSeparator4 = new ToolStripSeparator();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize) splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            groupBox1.SuspendLayout();
            toolStrip1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            _buttonPanel.SuspendLayout();

            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_buttonPanel, 0, 1);
            tableLayoutPanel1.Controls.Add(splitContainer1, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Size = new System.Drawing.Size(691, 443);
            tableLayoutPanel1.TabIndex = 0;

            _buttonPanel.Controls.Add(_isFilteredCheck);
            _buttonPanel.Controls.Add(_selectButton);
            _buttonPanel.Controls.Add(_closeButton);
            _buttonPanel.Padding = new Padding(5, 0, 5, 0);
            _buttonPanel.Dock = DockStyle.Fill;
            _buttonPanel.Location = new System.Drawing.Point(3, 416);
            _buttonPanel.Name = "_buttonPanel";
            _buttonPanel.Size = new System.Drawing.Size(685, 24);
            _buttonPanel.TabIndex = 0;

            _closeButton.Dock = DockStyle.Right;
            _closeButton.Location = new System.Drawing.Point(611, 0);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new System.Drawing.Size(74, 24);
            _closeButton.TabIndex = 0;
            _closeButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ЗакрытьОкно);
            _closeButton.UseVisualStyleBackColor = true;
            _closeButton.Click += _closeButton_Click;

            _selectButton.Dock = DockStyle.Right;
            _selectButton.Location = new System.Drawing.Point(532, 0);
            _selectButton.Name = "_selectButton";
            _selectButton.Size = new System.Drawing.Size(74, 24);
            _selectButton.TabIndex = 1;
            _selectButton.Text = PlatformLocalizationDictionary.Выбрать.GetLocalizedString();
            _selectButton.UseVisualStyleBackColor = true;
            _selectButton.Click += _selectButton_Click;

            _isFilteredCheck.Dock = DockStyle.Left;
            _isFilteredCheck.Name = "_isFilteredCheck";
            _selectButton.Location = new System.Drawing.Point(5, 0);
            _isFilteredCheck.Size = new System.Drawing.Size(200, 24);
            _isFilteredCheck.TabIndex = 1;
            _isFilteredCheck.Text = PlatformLocalizationDictionary.Фильтровать.GetLocalizedString();
            _isFilteredCheck.UseVisualStyleBackColor = true;
            _isFilteredCheck.Checked = true;
            _isFilteredCheck.CheckStateChanged += IsFilteredCheckCheckStateChanged;

            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(3, 3);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(groupBox1);
            splitContainer1.Panel2.Controls.Add(groupBox2);
            splitContainer1.Size = new System.Drawing.Size(685, 407);
            splitContainer1.SplitterDistance = 309;
            splitContainer1.TabIndex = 2;
            splitContainer1.TabStop = false;

            groupBox1.Controls.Add(_teList);
            groupBox1.Controls.Add(toolStrip1);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(309, 407);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = ElectricaCoreLocalizationDictionary.СписокТО.GetLocalizedString();

            _teList.AllowDragAndDrop = true;
            _teList.CheckBoxes = false;
            _teList.Dock = DockStyle.Fill;
            _teList.EditTextOnF2 = false;
            _teList.ExpandFilter = null;
            _teList.ExpandOnDoubleClick = true;
            _teList.FiltredItemsOpacity = 0.5;
            _teList.IsReadOnly = false;
            _teList.ItemSorter = null;
            _teList.Location = new System.Drawing.Point(3, 41);
            _teList.Name = "_teList";
            _teList.PropertyGrid = null;
            _teList.SelectedItem = null;
            _teList.SelectionMode = SelectionModeEnum.Multiple;
            _teList.ShowColapseChildrenButton = false;
            _teList.ShowFiltredItems = false;
            _teList.ShowImages = true;
            _teList.ShowItemImage = false;
            _teList.ShowNodeToolTips = true;
            _teList.Size = new System.Drawing.Size(303, 363);
            _teList.Sorting = Studio.WPF.TreeControl.SortOrder.None;
            _teList.SortTable = null;
            _teList.TabIndex = 0;
            _teList.VisibilityFilter = null;
            _teList.SelectedItemChanged += _teList_SelectedItemChanged;

            toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                _addBtn, _remBtn, _copyBtn, _upBtn, _downBtn, toolStripSeparator3, _addRUBtn, _remRUBtn, _calcBtn,
                toolStripSeparator2, _importBtn, _exportExcelBtn, _configureExcelBtn
            });
            toolStrip1.Location = new System.Drawing.Point(3, 16);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(303, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";

            _addBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _addBtn.Image = Resources.Add;
            _addBtn.Name = "_addBtn";
            _addBtn.Size = new System.Drawing.Size(23, 22);
            _addBtn.Text = ElectricaCoreLocalizationDictionary.ДобавитьЭлектроприемник.GetLocalizedString();
            _addBtn.Click += _addTEBtn_Click;

            _remBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _remBtn.Image = Resources.DeleteReciever;
            _remBtn.Name = "_remBtn";
            _remBtn.Size = new System.Drawing.Size(23, 22);
            _remBtn.Text = ElectricaCoreLocalizationDictionary.УдалитьЭлектроприемник.GetLocalizedString();
            _remBtn.Click += _remBtn_Click;

            _copyBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _copyBtn.Image = Resources.CopyReciever;
            _copyBtn.Name = "_copyBtn";
            _copyBtn.Size = new System.Drawing.Size(23, 22);
            _copyBtn.Text = ElectricaCoreLocalizationDictionary.КопироватьЭлектроприемник.GetLocalizedString();
            _copyBtn.Click += _copyBtn_Click;

            _upBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _upBtn.Image = Resources.Up;
            _upBtn.Name = "_upBtn";
            _upBtn.Size = new System.Drawing.Size(23, 22);
            _upBtn.Text = ElectricaCoreLocalizationDictionary.ПереместитьЭлектроприемникВверх.GetLocalizedString();
            _upBtn.Click += _upBtn_Click;

            _downBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _downBtn.Image = Resources.Down;
            _downBtn.Name = "_downBtn";
            _downBtn.Size = new System.Drawing.Size(23, 22);
            _downBtn.Text = ElectricaCoreLocalizationDictionary.ПереместитьЭлектроприемникВниз.GetLocalizedString();
            _downBtn.Click += _downBtn_Click;

            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);

            _addRUBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _addRUBtn.Image = Resources.AddRU;
            _addRUBtn.Name = "_addRUBtn";
            _addRUBtn.Size = new System.Drawing.Size(23, 22);
            _addRUBtn.Text = ElectricaCoreLocalizationDictionary.ДобавитьРаспределительноеУстройство.GetLocalizedString();
            _addRUBtn.Click += _addRUBtn_Click;

            _remRUBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _remRUBtn.Image = Resources.DeleteRU;
            _remRUBtn.Name = "_remRUBtn";
            _remRUBtn.Size = new System.Drawing.Size(23, 22);
            _remRUBtn.Text = ElectricaCoreLocalizationDictionary.УдалитьРаспределительноеУстройство.GetLocalizedString();
            _remRUBtn.Click += _remBtn_Click;

            _calcBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _calcBtn.Image = Resources.Calculator;
            _calcBtn.ImageTransparentColor = System.Drawing.Color.White;
            _calcBtn.Name = "_calcBtn";
            _calcBtn.Size = new System.Drawing.Size(23, 22);
            _calcBtn.Text = ElectricaCoreLocalizationDictionary.РасчетЭлектрическойНагрузки.GetLocalizedString();
            _calcBtn.Click += _calcStripButton_Click;

            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);

            _importBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _importBtn.Image = Resources.Import;
            _importBtn.ImageTransparentColor = System.Drawing.Color.Black;
            _importBtn.Name = "_importBtn";
            _importBtn.Size = new System.Drawing.Size(23, 22);
            _importBtn.Text = ElectricaCoreLocalizationDictionary.ИмпортироватьСписокЭлектроприемников.GetLocalizedString();
            _importBtn.Click += _importBtn_Click;

            _exportExcelBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _exportExcelBtn.Image = Resources.export;
            _exportExcelBtn.ImageTransparentColor = System.Drawing.Color.White;
            _exportExcelBtn.Name = "_exportExcelBtn";
            _exportExcelBtn.Size = new System.Drawing.Size(23, 22);
            _exportExcelBtn.Text = ElectricaCoreLocalizationDictionary.ЭкспортироватьСписокЭлектроприемников.GetLocalizedString();
            _exportExcelBtn.Click += _exportExcelBtn_Click;

            _configureExcelBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _configureExcelBtn.Image = Resources.ConfigureImport;
            _configureExcelBtn.ImageTransparentColor = System.Drawing.Color.White;
            _configureExcelBtn.Name = "_configureExcelBtn";
            _configureExcelBtn.Size = new System.Drawing.Size(23, 22);
            _configureExcelBtn.Text = DataBaseLocalizationDictionary.НастроитьШаблоны.GetLocalizedString();
            _configureExcelBtn.Click += _configureExcelBtn_Click;

            groupBox2.Controls.Add(_propertyGrdControl);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(372, 407);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = ElectricaCoreLocalizationDictionary.СвойстваТО.GetLocalizedString();

            _propertyGrdControl.Dock = DockStyle.Fill;
            _propertyGrdControl.HelpVisible = true;
            _propertyGrdControl.IsReadOnly = false;
            _propertyGrdControl.Location = new System.Drawing.Point(3, 16);
            _propertyGrdControl.Name = "_propertyGrdControl";
            _propertyGrdControl.SelectedObject = null;
            _propertyGrdControl.SelectedObjects = new object[0];
            _propertyGrdControl.ShowToolStrip = true;
            _propertyGrdControl.Size = new System.Drawing.Size(366, 388);
            _propertyGrdControl.TabIndex = 0;

            saveFormPosition.OwnerForm = this;

            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(6, 6);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(691, 443);
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new System.Drawing.Size(700, 480);
            Name = "TechnicalTaskForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = ElsLocalizationDictionary.ТехническоеЗадание.GetLocalizedString();
            FormClosed += TechnicalTaskForm_FormClosed;
            KeyDown += SettingsForm_KeyDown;
            KeyPreview = true;
            tableLayoutPanel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize) splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
            _buttonPanel.ResumeLayout(false);
        }
    }
}
