/*
 * Holds the current cable-system installation settings (the chosen mount system, mount step and
 * layer appearance), exposes them to a property grid, and applies them to trace objects or reads
 * them back. A single cached instance is reached through Instance and dropped by
 * ResetCanalRouteOptions or ClearUsedCanals, after which the next access resolves it again through
 * CwPlatform. Changing SelectedCanal pulls step and layer values from the database record, and
 * changing MountFreq records the step in the current project's list; both raise OptionsChanged.
 * SetDataToTrace takes a snapshot of the settings with GetScsCanal, replaces the trace's canal
 * child with a new one of the matching type and copies the values onto it, while
 * GetParamsFromObject goes the other way. RefreshUsedCanals builds the list of canals used in the
 * project once per instance, and that list narrows the selection dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Module;
using Prisarix.CAE.Project;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Kit;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.Core.Canals.CanalService.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    /// <summary>
    /// Настройки установки КС
    /// </summary>
    [CategoryOrders(ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, 1)]
    [Component]
    public sealed class CanalOptions : ITraceDataSetter, ICanalOptionsProvider
    {
        private readonly IAcadLayerService _acadLayerService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IWoUgoManager _woWoUgoManager;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICaeApplication _caeApplication;
        /// <summary>
        /// Cache behind Instance; ResetCanalRouteOptions and ClearUsedCanals set it back to null so
        /// the next Instance access goes to CwPlatform again.
        /// </summary>
        private static CanalOptions _canalOptions;
        private DbCanalMountSystem _selectedCanal;
        /// <summary>
        /// Mount step; starts at 1 and is replaced through MountFreq, through FillPropertiesFromDb,
        /// or directly by SetCanalRouteOptions.
        /// </summary>
        private double _mountFreq = 1;

        public CanalOptions(IAcadLayerService layerService, IDatabaseProxyComponent databaseProxyComponent,
            IWoBankCollection woBankCollection, IWoUgoManager woUgoManager, IAcadNetFactory netFactory,
            ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(woBankCollection, nameof(woBankCollection));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _acadLayerService = layerService;
            _databaseProxyComponent = databaseProxyComponent;
            _bankCollectionService = woBankCollection;
            _woWoUgoManager = woUgoManager;
            _netFactory = netFactory;
            _caeApplication = caeApplication;
        }

        [PropertyOrder(11), Property(Text = WireCommonLocalizationDictionary.ПеременноеРасстояниеОтТрассыДоКабеля, TypeConverter = typeof(MountFreqValuesProvider), Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС)]
        public double MountFreq
        {
            get => _mountFreq;
            // The value is stored before AddNewMountFreq runs and before listeners are told, so
            // OptionsChanged handlers read the new step; a repeated value is stored and signalled
            // again but not added to the project list twice.
            set
            {
                _mountFreq = value;
                AddNewMountFreq(_mountFreq);
                InvokeOptionsChanged();
            }
        }
        [PropertyOrder(201), Property(Text = PlatformLocalizationDictionary.ИмяСлоя, Category = PlatformLocalizationDictionary.СлойТрассыТиса)]
        [DynamicPropertyFilter(typeof(HasSelectedCanal))]
        [TypeConverter(typeof(CanalOptionsLayerValuesProvider))]
        public string LayerName { get; set; }

        [PropertyOrder(202), Property(Text = PlatformLocalizationDictionary.ЦветСлоя, Category = PlatformLocalizationDictionary.СлойТрассыТиса)]
        [DynamicPropertyFilter(typeof(HasSelectedCanal))]
        public CwColor LayerColor { get; set; }

        [PropertyOrder(203), Property(Text = PlatformLocalizationDictionary.СлойПечатаетсяНаБумаге, Category = PlatformLocalizationDictionary.СлойТрассыТиса)]
        [DynamicPropertyFilter(typeof(HasSelectedCanal))]
        public bool LayerIsPrintable { get; set; }

        [PropertyOrder(204), Property(Text = PlatformLocalizationDictionary.ТолщинаЛинииСлоя, Category = PlatformLocalizationDictionary.СлойТрассыТиса)]
        [DynamicPropertyFilter(typeof(HasSelectedCanal))]
        public LineWeigh LayerLineWeigh { get; set; }

        [PropertyOrder(0), Property(Text = ObjectLibCoreLocalizationDictionary.КНС, Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС)]
        [ResetCanalIdMenuItem]
        [Editor(typeof(DbEditorExistObject<SelectedCanalSelector>), typeof(UITypeEditor))]
        public DbCanalMountSystem SelectedCanal
        {
            get => _selectedCanal;
            // A null value only clears the selection and leaves step and layer values as they
            // were; a non-null one first overwrites them from the record, and because that assigns
            // MountFreq, OptionsChanged fires once there and once more here.
            set
            {
                _selectedCanal = value;
                if (value != null)
                    FillPropertiesFromDb();
                InvokeOptionsChanged();
            }
        }


        /// <summary>
        /// Read-only values taken from the selected record, falling back to None and an empty
        /// string when no canal is selected.
        /// </summary>
        [PropertyOrder(1), Property(Text = WireCommonLocalizationDictionary.ОгнестойкиеЗащитныеСистемы,
             Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, ReadOnly = true), DynamicPropertyFilter(typeof(HasFireProofCanalOption))]

        public FireProofCableMode FireProofMode => SelectedCanal?.FireProofCableMode ?? FireProofCableMode.None;

        [PropertyOrder(2), Property(Text = WireCommonLocalizationDictionary.ФЗК,
            Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, ReadOnly = true), DynamicPropertyFilter(typeof(HasFireProofSystemsCanalOption))]

        public string FireProofCableSystem => SelectedCanal?.FireProofCableSystems ?? string.Empty;
        /// <summary>
        /// Copies the record's post distance and layer settings into the editable properties, so
        /// SelectedCanal must be non-null; going through the MountFreq setter also adds
        /// PostDistance to the project's step list.
        /// </summary>
        private void FillPropertiesFromDb()
        {
            MountFreq = SelectedCanal.PostDistance;
            LayerName = SelectedCanal.LayerName;
            LayerColor = SelectedCanal.LayerColor;
            LayerIsPrintable = SelectedCanal.LayerIsPrintable;
            LayerLineWeigh = SelectedCanal.LayerLineWeigh;
        }

        public IDataObject SelectedCanalDataObjectSelector()
        {
            return CanalDataObjectSelector<DbCanalMountSystem>();
        }

        /// <summary>
        /// Opens the database selection dialog for records of type T. The filter lets every
        /// non-DbKit object through and lets a DbKit through when the used-canal list has not been
        /// built yet or contains it, so nothing is narrowed before RefreshUsedCanals runs. The
        /// filter and the preselected id read the shared Instance rather than this object, and the
        /// id is -1 when the current selection is not a T.
        /// </summary>
        public IDataObject CanalDataObjectSelector<T>()
            where T : class
        {
            return _databaseProxyComponent.SelectDataObject<T>(o =>
            {
                var db = o as DbKit;
                return db == null || (Instance.UsedCanals == null || Instance.UsedCanals.Contains(db));
            }, new UserSelectOptions()
            {
                CanSelectFiltredItem = true,
                FilterText = ObjectLibCoreLocalizationDictionary.ОтображатьТолькоИспользуемыеВПроекте.GetLocalizedString(),
                InvertCheckBox = true,
                DefaultCheckBoxState = true
            }, SelectedCanal?.GetType(),
                SelectedCanal is T ? Instance.SelectedCanal.DbId : -1);
        }

        /// <summary>
        /// Drops the cached instance and also calls ResetOptions on DrawTraceOptions and
        /// CanalRouteOptions.
        /// </summary>
        public static void ResetCanalRouteOptions()
        {
            _canalOptions = null;
            DrawTraceOptions.ResetOptions();
            CanalRouteOptions.ResetOptions();
        }

        public static CanalOptions Instance => _canalOptions ??= CwPlatform.ResolveNotNull<CanalOptions>();

        /// <summary>
        /// Order matters: assigning SelectedCanal fills MountFreq from the record's PostDistance,
        /// and the field write afterwards replaces it with defFreq without adding defFreq to the
        /// project list or raising OptionsChanged. Example: PostDistance 1.5 and defFreq 2 give
        /// MountFreq 2, and the list gains only 1.5.
        /// </summary>
        public void SetCanalRouteOptions(DbCanalMountSystem selectedCanal, double defFreq)
        {
            SelectedCanal = selectedCanal;
            _mountFreq = defFreq;
        }

        #region ProjectHandle
        /// <summary>
        /// Текущий проект
        /// </summary>
        private CaeProject Project => _caeApplication.CurProject?.Object as CaeProject;

        /// <summary>
        /// Добавить шаг установки в список проекта
        /// </summary>
        /// <param name="mountFreq"></param>
        private void AddNewMountFreq(double mountFreq)
        {
            // Without an open project there is no list to record into, so the step is dropped.
            // Example: with list {1, 2}, step 1.5 is appended and the project is marked dirty,
            // while step 2 changes nothing.
            var project = Project;
            if (project == null)
                return;
            if (!MountFreqList.Contains(mountFreq))
            {
                project.MountFreqList.Add(mountFreq);
                _caeApplication.CurProject.IsDirty = true;
            }
        }

        /// <summary>
        /// Список шага установки КС в проекте
        /// </summary>
        public List<double> MountFreqList => Project?.MountFreqList ?? new List<double>();
        #endregion

        #region Список использованных КС в проекте
        /// <summary>
        /// Список использованных КС
        /// </summary>
        public List<DbKit> UsedCanals { get; private set; }

        /// <summary>
        /// Добавить в список
        /// </summary>
        /// <param name="canal"></param>
        private void AddUsedCanal(DbKit canal)
        {
            // Ignores null and, before RefreshUsedCanals has created the list, ignores everything;
            // duplicates are skipped so each record appears once.
            if (canal == null || UsedCanals == null)
                return;
            if (!UsedCanals.Contains(canal))
                UsedCanals.Add(canal);
        }

        /// <summary>
        /// Records the current selection in the used list under the same null and duplicate rules
        /// as AddUsedCanal; SetDataToTrace calls it after applying a canal.
        /// </summary>
        public void AddCurrentToUsedCanal()
        {
            if (SelectedCanal == null || UsedCanals == null)
                return;
            if (!UsedCanals.Contains(SelectedCanal))
                UsedCanals.Add(SelectedCanal);
        }

        /// <summary>
        /// Очистить список
        /// </summary>
        public void ClearUsedCanals()
        {
            // Only discards the cached instance; this object's UsedCanals keeps its contents, and
            // the next Instance access goes back to CwPlatform.
            _canalOptions = null;
        }
        #endregion

        #region Рисование КС

        /// <summary>
        /// Обновить список использованных КС
        /// </summary>
        public void RefreshUsedCanals()
        {
            // The list is built once per instance; later calls return at once, and new canals
            // reach it only through AddUsedCanal and AddCurrentToUsedCanal.
            if (UsedCanals != null) return;
            UsedCanals = new List<DbKit>();
            _bankCollectionService.LoadBank();
            var allIds = new List<GlobalId>();
            GlobalId[] bankIds = default;
            // Gathers the bank object ids for every trace UGO id, then opens each object through a
            // fresh net and keeps the Db of its ScsCanal child when that is a DbKit; objects that
            // are not traces or carry no such canal are skipped.
            foreach (var ugoId in TraceIds.TraceUgoIds)
            {
                _bankCollectionService.GetBankColl(out bankIds, ugoId);
                allIds.AddRange(bankIds);
            }

            var net = _netFactory.NewNet();
            foreach (var id in allIds)
            {
                if ((net.OpenObject(id) as ITraceObject)?.GetChild<ScsCanal>()?.Db is not DbKit db) continue;
                AddUsedCanal(db);
            }
        }

        /// <summary>
        /// Установить данные параметров
        /// </summary>
        /// <param name="trace">Трасса</param>
        public void SetDataToTrace(ITraceObject trace)
        {
            // A null trace is ignored; otherwise the layer is always applied.
            if (trace == null) return;
            SetDataToTrace(trace, true);
        }

        public void SetDataToTrace(IAcadObject trace, bool setLayer)
        {
            // The snapshot takes canal type, id and names from the record but the layer from the
            // current editable layer properties; with no usable selection it keeps its defaults,
            // the base ScsCanal type and id -1.
            var selectedCanal = GetScsCanal();
            // Stops without touching the trace's values when the created object is not an
            // ScsCanal, since AddNewCanalToTrace returns null then.
            if (AddNewCanalToTrace(selectedCanal.CanalType, trace) is not ScsCanal canal) return;
            // A vertical canal trace first gets the layer created on its paper when a name is set;
            // then any AcadNode other than an ScsVerticalCableObject is assigned to the layer,
            // which SetTraceLayer skips when the name is empty.
            if (setLayer)
            {
                if ((trace is AcadVerticalCanalTrace) && !string.IsNullOrEmpty(selectedCanal.ConfigLayer.LayerName))
                    _acadLayerService.CreateLayer(trace.AcId.paperId, selectedCanal.ConfigLayer);
                if (trace is not ScsVerticalCableObject)
                {
                    if (trace is AcadNode tr)
                        SetTraceLayer(selectedCanal.ConfigLayer, tr);
                }
            }

            // TitleName comes from the new canal's own CanalNameText rather than the snapshot, and
            // MountFreq from the current property rather than the record's PostDistance.
            canal.DbId = selectedCanal.DbId;
            canal.TitleName = canal.CanalNameText;
            canal.CabelCanalName = selectedCanal.CabelCanalName;
            canal.MountFreq = MountFreq;
            AddCurrentToUsedCanal();
           
            trace.Save();
        }

        /// <summary>
        /// For a plain trace, values are read only when it has a canal; for a vertical trace, its
        /// UGO data is also handed to VerticalTraceOptions when the lookup succeeds.
        /// </summary>
        public void GetParamsFromObject(IAcadObject obj)
        {
            string layerName = null;
            IScsCanal canal = null;
            double freq = 0;
            if (obj is ScsTrace trace)
            {
                if (trace.Canal != null)
                {
                    canal = trace.TraceCanal;
                    freq = trace.Canal.MountFreq;
                    layerName = trace.LayerName;
                }
            }

            if (obj is ScsVericalTrace verTrace)
            {
                WoUgoData data = default;
                if (_woWoUgoManager.GetWoUgoData(verTrace.AcId, out data) == ErrCode.succsess)
                {
                    VerticalTraceOptions.Instance.VerticalTraceUgo = data;
                }
                canal = verTrace.Canal;
                freq = canal?.MountFreq ?? 0;
                layerName = verTrace.LayerName;
            }

            // Assigning SelectedCanal loads step and layer from the record first, so the trace's
            // own values applied below win over them; a canal whose database reference is not
            // valid clears the selection instead.
            if (canal != null)
            {
                SelectedCanal = canal.IsValidDbRef() ? canal.Db : null;
                LayerName = canal.LayerName;
            }

            // A zero step, as when no canal was found, keeps the current MountFreq. Example:
            // record PostDistance 1.5 and trace step 2 end with MountFreq 2.
            if (freq > 0)
                MountFreq = freq;
            if (layerName != null)
            {
                // The layer is looked up on the object's paper; when it is missing the method
                // returns, so LayerName stays as read from the canal and color, printing and
                // weight keep their earlier values.
                var layer = _acadLayerService.GetLayer(obj.AcId.paperId, layerName);
                if (layer == null)
                    return;
                LayerIsPrintable = layer.IsPrintable;
                LayerColor = layer.LayerColor;
                LayerLineWeigh = layer.LineWeigh;
                LayerName = layerName;
            }
        }

        /// <summary>
        /// Only LastUsedCanalOptionsItem is handled. The canal is always stored, even when null,
        /// but layer values are stored only with a canal, so an empty selection keeps the item's
        /// earlier layer data.
        /// </summary>
        public void SetLastUsedData(LastSelectedMenuItem data)
        {
            if (data is not LastUsedCanalOptionsItem canalOptionsItem) return;
            canalOptionsItem.CanalMountSystem = SelectedCanal;
            if (SelectedCanal != null)
            {
                data.LayerName = LayerName;
                data.LayerColor = LayerColor;
                canalOptionsItem.LayerIsPrintable = LayerIsPrintable;
                canalOptionsItem.LayerLineWeigh = LayerLineWeigh;
            }
        }

        /// <summary>
        /// Mirrors SetLastUsedData: assigning SelectedCanal loads the record's values, then the
        /// stored layer values overwrite them; with no stored canal the current layer values stay.
        /// </summary>
        public void SetFromLastUsedData(LastSelectedMenuItem data)
        {
            if (data is not LastUsedCanalOptionsItem canalOptionsItem) return;
            SelectedCanal = canalOptionsItem.CanalMountSystem;
            if (canalOptionsItem.CanalMountSystem != null)
            {
                LayerName = data.LayerName;
                LayerColor = data.LayerColor;
                LayerIsPrintable = canalOptionsItem.LayerIsPrintable;
                LayerLineWeigh = canalOptionsItem.LayerLineWeigh;
            }
        }

        /// <summary>
        /// Returns the default snapshot when nothing is selected or a given predicate rejects the
        /// selection. The three mount-system subclasses map to ScsCabelCanal, ScsGutterCanal and
        /// ScsTubeCanal; a record of any other kind leaves the base type, and the defaults come
        /// back with id -1 and the default layer.
        /// </summary>
        private SelectedCanalOptions GetScsCanal(Predicate<DbCanalMountSystem> canalPredicate = null)
        {
            var selectedCanal = new SelectedCanalOptions();
            if (SelectedCanal == null || (canalPredicate != null && !canalPredicate(SelectedCanal)))
                return selectedCanal;
            if (SelectedCanal is DbCcMountSystem)
                selectedCanal.CanalType = typeof(ScsCabelCanal);
            if (SelectedCanal is DbGcMountSystem)
                selectedCanal.CanalType = typeof(ScsGutterCanal);
            if (SelectedCanal is DbTbMountSystem)
                selectedCanal.CanalType = typeof(ScsTubeCanal);

            if (selectedCanal.CanalType == typeof(ScsCanal))
                return selectedCanal;
            selectedCanal.DbId = SelectedCanal.DbId;
            selectedCanal.TitleName = SelectedCanal.Text;
            selectedCanal.CabelCanalName = SelectedCanal.Name;
            selectedCanal.ConfigLayer = new AcadSystemLayer(LayerName, LayerColor, LayerIsPrintable, LayerLineWeigh);
            return selectedCanal;
        }

        /// <summary>
        /// The new canal is created on the trace's paper before the old one is touched, so a failed
        /// creation leaves the trace as it was. An existing canal child hands its children to the
        /// new one and is deleted, and wire segments have their canal volumes cleared and each
        /// space's calculated fill reset.
        /// </summary>
        private AcadData AddNewCanalToTrace(Type selectedCanal, IAcadObject trace)
        {
            if (!(trace.Net.ObjectFactory.CreateDo(selectedCanal, trace.AcId.paperId) is ScsCanal dCanal)) return null;
            var op = trace.GetChild<ScsCanal>();
            if (op != null)
            {
                op.MoveChildrenToOtherObject(dCanal);
                op.Delete();
            }

            trace.AddChild(dCanal);
            if (trace is IScsWireTraceSegment wireSegment)
            {
                wireSegment.CanalVolumes.Clear();
                wireSegment.CanalSpaces.ForEach(canalSpace => canalSpace.ResetCalculatedFill());
            }

            return dCanal;
        }

        private void SetTraceLayer(AcadSystemLayer layer, IAcadNode trace)
        {
            // A missing or empty name, as in the default snapshot, means no layer is assigned.
            if (string.IsNullOrEmpty(layer?.LayerName))
                return;
            _acadLayerService.SetObjectLayer(trace, layer);
        }

        #endregion

        public event EventHandler OptionsChanged;

        /// <summary>
        /// Listeners are told first; afterwards a tube mount system with a tube canal sets
        /// IsSetFitting to true only for the independent tube type, while other selections leave it
        /// unchanged.
        /// </summary>
        internal void InvokeOptionsChanged()
        {
            OptionsChanged?.Invoke(this, EventArgs.Empty);
            if (SelectedCanal is DbTbMountSystem dbTbMountSystem && dbTbMountSystem.TubeCanal != null)
                DrawTraceOptions.Instance.IsSetFitting =
                    dbTbMountSystem.TubeCanal.TubeType == TbTypeEnum.independent;
        }

        private sealed class ResetCanalIdMenuItemAttribute : AdvancedMenuItemAttribute
        {
            /// <summary>
            /// Supplies one context-menu command for the SelectedCanal property; clicking it clears
            /// the selection on the CanalOptions behind the grid item, which raises OptionsChanged
            /// but keeps the step and layer values.
            /// </summary>
            public override IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance)
            {
                var items = new List<ContextMenuCommandItem>();
                var command = new ContextMenuCommandItem("_resetStr", KitLocalizationDictionary.СброситьНаПубликуемое.GetLocalizedString(), null, null);
                command.ClickDelegate += args =>
                {
                    if (instance is not ReflectionItemObject item) return;
                    if (item.Object is CanalOptions options)
                        options.SelectedCanal = null;
                };
                items.Add(command);
                return items;
            }
        }

        /// <summary>
        /// Snapshot passed from GetScsCanal to SetDataToTrace; its defaults, the base ScsCanal type
        /// and id -1, stand for no usable selection.
        /// </summary>
        private sealed class SelectedCanalOptions
        {
            public Type CanalType { get; set; } = typeof(ScsCanal);

            public int DbId { get; set; } = -1;

            public string TitleName { get; set; } = string.Empty;

            public string CabelCanalName { get; set; } = string.Empty;

            public AcadSystemLayer ConfigLayer { get; set; } = new();
        }
    }
}
