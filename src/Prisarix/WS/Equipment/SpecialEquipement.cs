/*
 * Models special equipment placed on a vertical trace that takes part in specifications as an
 * IDbSpecificationObject. The user picks a database record through UserDbId, which simply reads
 * and writes DbId, and GetDbId returns that DbId. Each instance counts as exactly one unit and
 * reports no child report objects. The tooltip lists the label, the bound device's description and
 * the mounting height in millimetres. SpecialEquipementUserDbIdSelector gives the record picker
 * the equipment's own UserDbIdType, so the picker depends on the instance.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;
using Prisarix.PipingDB.Environment;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.WS.Equipment
{
    [NoteTable(
        Text = PipingCommonLocalizationDictionary.Спецоборудование
    )]
    [UgoType(
        Code = 6535,
        Text = PipingCommonLocalizationDictionary.Спецоборудование,
        IsVisibleInUgoEditor = true,
        Version = SpecialEquipement.Version
    )]
    public sealed class SpecialEquipement : TbVerticalTraceObject, IDbSpecificationObject
    {
        public const int Version = 16;

        #region  Свойства

        [NoteField(
                Text = PlatformLocalizationDictionary.Позиция
        )]
        [Property(
            Text = PlatformLocalizationDictionary.Обозначение,
            Category = PlatformLocalizationDictionary.Главная
        )]
        [UgoProperty(
                ItemType = typeof(string),
                DefValue = ""
        )]
        public override string Label { get; set; }


        /// <summary>Ссылкаа на существующий объект</summary>
        [Property(
            Text = PlatformLocalizationDictionary.Оборудование,
            Category = PlatformLocalizationDictionary.Оборудование,
            HasResetMenuItem = true
        )]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(Data.UI.DbIdEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<SpecialEquipementUserDbIdSelector>))]
        public int UserDbId
        {
            // Only a grid-facing view of DbId for the editor and converter; both names read and
            // write one value.
            get { return DbId; }
            set { DbId = value; }
        }

        [UgoProperty] // Необходимо чтоб при конвертации 2.2 -> 2.3 читалось это свойство
        [Obsolete]
        public override double MountingHeight
        {
            get { return base.MountingHeight; }
            // Writes are discarded, so assigning this property leaves the base height unchanged;
            // the height is changed through MountingHeightMm.
            set { }
        }

        [NoteField(
            Text = CadToolwareLocalizationDictionary.ВысотаУстановкиКрана_М
        )]
        [Property(
            Text = PlatformLocalizationDictionary.ВысотаУстановкиМм,
            Category = PlatformLocalizationDictionary.Фитинги
        )]
        [UgoProperty(
            ItemType = typeof(double),
            DefValue = 0
        )]
        [PropertyOrder(300)]
        public override double MountingHeightMm
        {
            // Passes straight through to the base, so this override only adds grid, note and UGO
            // metadata.
            get { return base.MountingHeightMm; }
            set { base.MountingHeightMm = value; }
        }

        public Type DbIdType
        {
            get { return UserDbIdType; }
        }

        /// <summary>
        /// The UGO default is -1, while a newly constructed object starts at the C# default of 0
        /// until something assigns it.
        /// </summary>
        [UgoProperty(
            ItemType = typeof(int),
            DefValue = -1
        )]
        [SpecField(Text = PlatformLocalizationDictionary.Оборудование)] //Используется для справочников. Не обрабатывается непосредственно связанной с объектом кодогенерации фабрикой
        public int DbId { get; set; }
        #endregion

        /// <summary>
        /// Resolves both services from the platform container and chains to the full constructor.
        /// </summary>
        public SpecialEquipement(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>(), CwPlatform.ResolveNotNull<ITbVerticalTraceStructService>())
        {
        }

        public SpecialEquipement(
            IAcadNet net,
            IContainer container,
            ITbVerticalTraceStructService verticalTraceStructService)
            : base(net, container, verticalTraceStructService)
        {
            Guard.ThrowIf.Argument.IsNull(verticalTraceStructService, nameof(verticalTraceStructService));
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // Starts in the default water system when the container yields an IWaterSystemService;
            // when it yields none, SystemId is 0.
            SystemId = (container.Resolve<IWaterSystemService>())?.GetDefaultSystemId() ?? 0;
        }

        /// <summary>
        /// Defaults to true, so new equipment is included in specifications until the user clears
        /// the flag.
        /// </summary>
        [UgoProperty]
        [Property(
            Text = PlatformLocalizationDictionary.ВключатьВСпецификацию,
            Category = PlatformLocalizationDictionary.Оборудование
        )]
        public bool IsSpec { get; set; } = true;

        protected override string GetTooltipString()
        {
            var tooltip = new StringBuilder();
            // Each part is added only when present, and the height line is always last, with no
            // trailing newline. For example, label "SE-1", no DbAcadDevice and a height of 1500
            // give two lines: "SE-1", then the localized height caption followed by 1500.
            if (!string.IsNullOrWhiteSpace(Label))
            {
                tooltip.AppendLine(Label);
            }
            if (DbRef is DbAcadDevice dbAcadDevice)
            {
                tooltip.AppendLine(dbAcadDevice.DbSpecDescriptionOrDbName);
            }
            // The interpolation formats MountingHeightMm with the current culture, so fractional
            // heights use the local decimal separator.
            string mountingHeightString =
                $"{CadModelLocalizationDictionary.ВысотаУстановкиМм.GetLocalizedString<CadModelLocalizationDictionary>()} {MountingHeightMm}";
            tooltip.Append(mountingHeightString);
            return tooltip.ToString();
        }

        #region Data.IDbObject

        protected override int GetDbId()
        {
            return DbId;
        }

        protected override Data.IDbObject EmptyDbRef()
        {
            return DbSpecialEquipement.EmptyObjectRef;
        }

        #endregion

        #region IDbSpecificationObject

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // A new empty list is returned on every call, so there are never child report objects
            // and callers may change the list freely.
            var childs = new List<IDbSpecificationObject>();

            return childs;
        }

        #endregion

        #region IDbSpecificationObject

        public double SpecCount
        {
            // Always one unit per instance; any assigned count is ignored.
            get { return 1.0; }
            set { }
        }

        #endregion
    }

    public sealed class SpecialEquipementUserDbIdSelector : Data.UI.IObjectTypeSelector
    {
        private readonly SpecialEquipement _specialEquipement;

        public SpecialEquipementUserDbIdSelector(SpecialEquipement specialEquipement)
        {
            // Null is rejected because SelectType always reads through this instance.
            Guard.ThrowIf.Argument.IsNull(specialEquipement, nameof(specialEquipement));
            _specialEquipement = specialEquipement;
        }

        #region Data.UI.IObjectTypeSelector

        public Type SelectType()
        {
            // Reads the instance's type on each call, so a change to UserDbIdType shows up at the
            // next selection.
            return _specialEquipement.UserDbIdType;
        }

        #endregion
    }
}
