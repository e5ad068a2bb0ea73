/*
 * Abstract base for load-equipment consumers whose description comes from a technical equipment
 * record, looked up by RtmId through GxlSetter. Display members (Comment, TreeText, ConsumerType,
 * ConsumerLabel, tooltip) read TechEquipPrp, which looks the record up again on each read and
 * subscribes this object to the record's property changes; ReceiveWeakEvent then refreshes
 * TreeText. The cached TechEquip is refilled by UpdateConsumerGxAndRtm and HasWorkN, and it feeds
 * graphics, schema choice, stretch sizes and InitConsumerData. GxlGroup follows the record's GxId.
 * Several inherited properties are fixed values whose setters discard input.
 */
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    using System;
    using System.Collections.Immutable;
    using JetBrains.Annotations;
    using Prisarix.Acad;
    using Prisarix.CAE.Db;
    using Prisarix.CAE.Db.Evos.Attributes;
    using Prisarix.CAE.IFaces;
    using Prisarix.CAE.Model;
    using Prisarix.CAE.Module;
    using Prisarix.Graphic.Interfaces;
    using Prisarix.ObjectLib.ESN.Db;
    using Prisarix.ObjectLib.ESN.Db.Localization;
    using Prisarix.ObjectLib.WireCommon;
    using Prisarix.ObjectLib.WireCommon.Db;
    using Prisarix.Platform;
    using Prisarix.Platform.Localization;
    using Prisarix.Platform.Platform;
    using Prisarix.Platform.WeakEventManager;
    using Prisarix.Reflection;
    using Prisarix.SP130;
    using Prisarix.Studio.Tree;
    using Prisarix.Utils;
    using Prisarix.Extensions;
    using Prisarix.Utils.Point3d;
using Prisarix.Electrica;

    /// <summary>
    /// Любое нагрузочное оборудование.
    /// </summary>
    [EvosProductInstance(typeof(ElLoadingEqProductInstancePublisher))]
    public abstract class ElLoadingEq : ElConsumer, ILoadingEq, IAdditionalCableObject, ICwWeakEventListener
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 25;

        /// <summary>
        /// Изменяемая длина додпроводки к нагрузке.
        /// </summary>
        [UgoProperty(DefValue = -1d)]
        protected double AdditionalCableLen { get; set; } = -1;

        /// <summary>
        /// Техническая группа оборудования.
        /// </summary>
        protected TechnicalEquip _teEqup;

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ElLoadingEq"/>.
        /// </summary>
        /// <param name="net">Сеть, котороя принадлежит объект.</param>
        protected ElLoadingEq(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        protected ElLoadingEq(IAcadNet net, IContainer container) : base(net, container)
        {
        }

        /// <inheritdoc/>
        protected override string GetTooltipString()
        {
            // The localized format receives, in order: tree text, mounting height in invariant
            // format, the equipment label (empty when no record is found) and the master tooltip.
            return string.Format(
                LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.TsToolTipElEquip),
                TreeText,
                MountingHeightMm.ToInvariantString(),
                TechEquipPrp != null ? TechEquipPrp.Label : string.Empty,
                GetMasterTooltip());
        }

        /// <inheritdoc/>
        public override DbFider.PhaseCountEnum ActualPoleCount()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <inheritdoc/>
        [UgoProperty]
        public override bool IsDoMarking
        {
            // Marking is always off for load equipment, and assigned values are discarded.
            get => false;
            set
            {
            }
        }

        /// <summary>
        /// Значение по умолчанию для свойства Comment.
        /// </summary>
        protected abstract string DefaultComment { get; }

        /// <summary>
        /// Категория нагрузки по умолчанию.
        /// </summary>
        public abstract LoadingCategory DefaultLoadingCategory { get; }

        /// <inheritdoc/>
        [PropertyOrder(120)]
        [Reflection.Property(
            Text = PlatformLocalizationDictionary.CsComment,
            Category = PlatformLocalizationDictionary.CsCategoryMisc,
            ReadOnly = true)]
        public override string Comment
        {
            get
            {
                // A non-empty record name wins. Without a record, or with an empty name, the
                // subclass's DefaultComment is used. The setter ignores values, so the comment is
                // read-only in practice.
                if (TechEquipPrp != null && !string.IsNullOrEmpty(TechEquipPrp.NameTe))
                {
                    return TechEquipPrp.NameTe;
                }

                return DefaultComment;
            }

            set
            {
            }
        }

        /// <inheritdoc />
        public override string ConsumerType
        {
            get
            {
                return TechEquipPrp != null ? TechEquipPrp.MarkType : string.Empty;
            }
        }

        /// <inheritdoc />
        public override string ConsumerName
        {
            get
            {
                // The name equals Comment, so it follows the same record-first rule.
                return Comment;
            }
        }

        /// <inheritdoc />
        public override string ConsumerLabel
        {
            get
            {
                return TechEquipPrp != null ? TechEquipPrp.Label : string.Empty;
            }
        }

        protected override IDbGraphicProvider DbGraphicProvider
        {
            get
            {
                // A missing cached record triggers a refresh. If the lookup still finds nothing,
                // null is returned.
                if (TechEquip == null)
                {
                   UpdateConsumerGxAndRtm();
                }

                return TechEquip;
            }
        }

        /// <inheritdoc />
        public override int GetGxId()
        {
            // A cached record's GxId takes priority over the base group id.
            if (TechEquip == null)
            {
                return base.GetGxId();
            }

            return TechEquip.GxId;
        }

        /// <summary>
        /// Вид оборудования.
        /// </summary>
        [PropertyOrder(122)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(Consumer.PropertyVisible.PropertyVisible.NotHasGxlSetterOrShowGx))]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.CsGroup,
            Category = ElsLocalizationDictionary.CsGrouping,
            EditorType = typeof(Electrica.ElAppAddIn.GxSettings.GxEditor),
            ReadOnly = true)]
        public override GxlGroup GxlGroupPrp
        {
            get
            {
                return base.GxlGroupPrp;
            }

            set
            {
                base.GxlGroupPrp = value;
            }
        }

        /// <summary>
        /// Обновляет ссылку на техническую группу и на группу оборудования.
        /// </summary>
        protected override void UpdateConsumerGxAndRtm()
        {
            TechEquip = null;
            TechEquip = GxlSetter.FindTeGroup(RtmId) as TechnicalEquip;
            // With no matching record, the base update runs and the group is cleared. Otherwise
            // the group is looked up by the record's GxId.
            if (TechEquip == null)
            {
                base.UpdateConsumerGxAndRtm();
                GxlGroup = null;
                return;
            }

            GxlGroup = null;
            GxlGroup = GxlSetter.FindGxlGroup(TechEquip.GxId) as GxlGroup;
        }

        /// <summary>
        /// Техническая группа оборудования.
        /// </summary>
        protected TechnicalEquip TechEquip
        {
            get
            {
                return _teEqup;
            }

            set
            {
                _teEqup = value;
            }
        }

        /// <summary>
        /// Уникальный ID в справочнике Оборудование.
        /// </summary>
        [UgoProperty]
        public int RtmId { get; set; }

        /// <summary>
        /// Оборудование.
        /// </summary>
        [PropertyOrder(102)]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.CsTequip,
            Category = PlatformLocalizationDictionary.CsCategoryGeneral,
            EditorType = typeof(Kit.Editors.SelectObjectEditor<TechEquipPrpSelector>))]
        public TechnicalEquip TechEquipPrp
        {
            get
            {
                // Every read performs a new lookup by RtmId. It returns null when GxlSetter is
                // absent or no record matches, and it does not update the cached TechEquip.
                if (GxlSetter != null)
                {
                    TechnicalEquip te = GxlSetter.FindTeGroup(RtmId) as TechnicalEquip;
                    if (te != null)
                    {
                        // Removing before adding keeps repeated reads of the same record from
                        // stacking subscriptions, so one change raises one TreeText refresh.
                        PropertyChangedWeakEventManager.RemoveListener(te, this);
                        PropertyChangedWeakEventManager.AddListener(te, this);
                    }

                    return te;
                }

                return null;
            }

            set
            {
                // Null is ignored, and the current record stays.
                if (value == null)
                {
                   return;
                }

                RtmId = value.UnicId;
                // A negative GxId on the record keeps the current group id; for example, a record
                // with GxId -1 leaves GxId as it was. The new values are saved at once.
                if (value.GxId >= 0)
                {
                   GxId = value.GxId;
                }

                Save();
            }
        }

        public object SelectTechEquipPrp()
        {
            // Passes the current record and the default load category to the selection delegate.
            // The result is null when there is no GxlSetter.
            return GxlSetter?.SelectTeDelegate(TechEquipPrp, DefaultLoadingCategory);
        }

        public override string TitleName => TreeText;

        /// <inheritdoc/>
        public override string TreeText
        {
            get
            {
                // Priority is record label, then record name, then GetDefConsumerName. A record
                // with an empty label and the name "Pump" yields "Pump". With no record, a null or
                // empty default name becomes an empty string.
                TechnicalEquip equp = TechEquipPrp;
                if (equp == null)
                {
                    string consumerName = GetDefConsumerName();
                    if (string.IsNullOrEmpty(consumerName))
                    {
                        return string.Empty;
                    }

                    return consumerName;
                }

                string retVal;
                if (string.IsNullOrEmpty(equp.Label))
                {
                    retVal = string.IsNullOrEmpty(equp.NameTe) ? GetDefConsumerName() : equp.NameTe;
                }
                else
                {
                    retVal = equp.Label;
                }

                return retVal;
            }

            set
            {
            }
        }

        /// <summary>
        /// Вид схемы, в которой есть нагрузка.
        /// </summary>
        public override string SchemaName
        {
            get
            {
                // The schema key is chosen by the cached record's load category. No record, or a
                // category outside the four listed, gives the complex-consumer schema.
                if (TechEquip == null)
                {
                    return "SCHEMA_COMPLEX_CONSUMER";
                }

                switch (TechEquip.LoadCategory)
                {
                    case LoadingCategory.Engine:
                        return "SCHEMA_ENGINE_CONSUMER";
                    case LoadingCategory.Heating:
                        return "SCHEMA_HEATER_CONSUMER";
                    case LoadingCategory.Complex:
                        return "SCHEMA_COMPLEX_CONSUMER";
                    case LoadingCategory.Board:
                        return "SCHEMA_BOARD_CONSUMER";
                    default:
                        return "SCHEMA_COMPLEX_CONSUMER";
                }
            }
        }

        /// <summary>
        /// Значение по умолчанию для названия нагрузки.
        /// </summary>
        /// <returns>Значение.</returns>
        public virtual string GetDefConsumerName()
        {
            return string.Empty;
        }

        /// <inheritdoc/>
        protected override bool HasWorkN()
        {
            // This refreshes the cached record as a side effect. A working neutral is assumed when
            // there is no record or the record is single-phase; otherwise the record's flag
            // decides.
            TechEquip = GxlSetter.FindTeGroup(RtmId) as TechnicalEquip;
            if (TechEquip == null)
            {
                return true;
            }

            if (TechEquip.PhaseCount == DbFider.PhaseCountEnum.ONE)
            {
                return true;
            }

            return TechEquip.HasWorkN;
        }

        /// <inheritdoc/>
        public override bool IsSpec
        {
            // Always true; assignments are ignored.
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// DbID оборудования. Для потребителей не используется.
        /// </summary>
        public override int DbId
        {
            get => -1;
            set
            {
            }
        }

        /// <summary>
        /// Длина додпроводки.
        /// </summary>
        [Reflection.Property(Text = ElsLocalizationDictionary.CsAdditionalCableLength, Category = PlatformLocalizationDictionary.CsCategoryReadonly, TypeConverter = typeof(AddLengthConverter), HasResetMenuItem = true)]
        public double? AdditionalCableLength
        {
            get
            {
                // -1 in AdditionalCableLen means "not set". Any non-negative stored value,
                // including 0, is reported.
                bool isSet = AdditionalCableLen >= 0;
                return isSet ? AdditionalCableLen : null;
            }

            set
            {
                // Null resets the length to the unset marker. A negative value is ignored and
                // keeps the old length: assigning -5 while 12.5 is stored leaves 12.5.
                if (!value.HasValue)
                {
                    AdditionalCableLen = -1;
                    return;
                }

                if (value < 0)
                {
                    return;
                }

                AdditionalCableLen = value.Value;
            }
        }

        /// <summary>
        /// Builds calculation input from the cached record. TechEquip must be non-null, and
        /// GxlGroup must be non-null unless IsRtmCalculation is set, because their members are read
        /// without checks.
        /// </summary>
        protected ElConsumerData InitConsumerData()
        {
            var consumerData = new ElConsumerData(new ElConsumerDataContainer())
            {
                ConsumerId = new ConsumerId(AcId, 0),
                ConsumerObject = this,
                GxId = GetGxId(),
                Phase = ActualPhase,
                TechEquip = TechEquip,
                RtmId = RtmId,
                Pnom = TechEquip.Pnom,
                CosPhi = TechEquip.CosPhi,
                Kpd = TechEquip.KPD,
                Kstart = TechEquip.StartCurrentCoef,
                Text = TechEquip.ToString(),
                Ki = TechEquip.Ki,
            };

            // Outside IsRtmCalculation, the category comes from the group, and the group's cos φ
            // replaces the record's when UseCos is set. Under IsRtmCalculation, the category is
            // always Socket.
            if (!GxlSetter.IsRtmCalculation)
            {
                consumerData.ObjCategory = GxlGroup.GxCategory;
                if (GxlGroup.UseCos)
                {
                    consumerData.CosPhi = GxlGroup.CosPhi;
                }
            }
            else
            {
                consumerData.ObjCategory = ElObjCategory.Socket;
            }

            // The work mode is derived from the final category, so it must follow the branch
            // above.
            consumerData.WorkMode = ElWorkModeConvertor.Convert(consumerData.ObjCategory);
            return consumerData;
        }

        /// <inheritdoc/>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Property-change notifications, which the shown code only subscribes to from the
            // equipment record, refresh TreeText. Returning true marks the event as handled; other
            // managers return false.
            if (managerType == typeof(PropertyChangedWeakEventManager))
            {
                NotifyPropertyChanged("TreeText");
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public double StretchSizeX
        {
            // Stretch X maps to the record's Height and Y to its Width. Both are 0 when there is
            // no cached record.
            get => TechEquip?.Height ?? default(double);
        }

        /// <inheritdoc/>
        public double StretchSizeY
        {
            get => TechEquip?.Width ?? default(double);
        }

        /// <inheritdoc/>
        public bool IsAutoRotate
        {
            get
            {
                return true;
            }
        }
    }
}
