using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [SpecTableRoot]
    [UgoType(2073, Version = Version, IsShowInPropPage = false,
        Text = WireCommonLocalizationDictionary.zCableGutterPost_Text)]
    #region antisoa
    public sealed class ScsGutterPost : AcadNode, IDbSpecificationObject, ICaePersonalUtilitySet, ICustomPropetyPage,
        IPropertyGridImageProvider, IStructureCompose
    #endregion

    {
        #region const
        /// <summary>
        /// Версия объекта
        /// </summary>
        public const int Version = 8;
        #endregion

        #region ctor

        public ScsGutterPost(IAcadNet net) : base(net) => TitleName =
            WireCommonLocalizationDictionary.zCableGutterPost_Text.GetLocalizedString();
        #endregion

        #region AcadNode

        /// <summary>
        /// Возвращает строку для отображения в тултипе
        /// Метод нужен для того, чтобы каждый тип объекта возвращал свою строку
        /// Если возвращается пустая строка, то это свойство
        /// объекта НЕ ИСПОЛЬЗУЕТСЯ и тултип не активируется
        /// </summary>
        protected override string GetTooltipString() =>
            WireCommonLocalizationDictionary.zCableGutterPost_Text.GetLocalizedString();
        #endregion
        #region Public

        /// <summary>
        /// Установить связь с системой крепления для стойки кабельного лотка
        /// </summary>
        public void LinkToMountSystem()
        {
            // Reset first so a post no longer on a tray route ends with no mount system instead of
            // keeping a stale id.
            DbMsId = -1;
            GlobalId traceMainNode = new GlobalId();
            Net.WoHlGraphIterator.GetMainObjectNode(ref traceMainNode, AcId);
            if (traceMainNode.IsNull)
                return;
            // Only the first object of the main node is examined; the post takes its mount system
            // from that trace's canal when it is a tray canal.
            Net.WoHlGraphIterator.GetNodeObjects(out GlobalId[] objs, out GlobalId[] _, traceMainNode);
            if (objs.Length == 0)
                return;
            // Any other object or canal kind leaves DbMsId at -1.
            ScsGutterCanal gutterCanal = Net.OpenObject(objs[0]) is ScsTrace trace ? trace.Canal as ScsGutterCanal : null;
            if (gutterCanal != null)
                DbMsId = gutterCanal.DbId;
        }
        #endregion
        #region IPropertyGridImageProvider

        /// <summary>
        /// Событие вызывается при изменении изображения объекта
        /// </summary>
        public event EventHandler PropertyGridImageChanged;
        #endregion
        #region MoundGutter

        /// <summary>
        /// Id системы крепления кабельного лотка в БД
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int DbMsId { get; set; } = -1;
        #endregion

        #region Prop

        /// <summary>
        /// Маркировка системы крепления участка кабельного лотка
        /// <para>Имеет ограниченный диапазон допустимых значений (список)</para>
        /// </summary>
        [PropertyOrder(1)]
        [Property(Text = PlatformLocalizationDictionary.zColumn_Marking, Category = WireCommonLocalizationDictionary.zCableGutter_Prop,
            ReadOnly = true)]
        public string CanalMarking => MountSystem == null ? "-" : MountSystem.DbName;
        /// <summary>
        /// Наименование системы крепления
        /// <para>Имеет ограниченный диапазон допустимых значений (список)</para>
        /// </summary>
        [PropertyOrder(2)]
        [Property(Text = PlatformLocalizationDictionary.zColumn_Name, Category = WireCommonLocalizationDictionary.zCableGutter_Prop,
            ReadOnly = true)]
        public string CanalName => MountSystem == null ? "-" : MountSystem.DbNaming;
        /// <summary>
        /// Описание данного элемента
        /// </summary>
        [PropertyOrder(3)]
        [Property(Text = PlatformLocalizationDictionary.zColumn_Description, Category = WireCommonLocalizationDictionary.zCableGutter_Prop,
            ReadOnly = true)]
        public string CanalDescription => MountSystem == null ? "-" : MountSystem.DbDescription;
        /// <summary>
        /// Информация о связанной системе крепления
        /// </summary>
        public DbGcMountSystem MountSystem
        {
            get
            {
                // -1 means no linked mount system; the display properties then show "-".
                if (DbMsId == -1)
                    return null;
                // Yields null when the database has no such record or the record is not a
                // DbGcMountSystem.
                return (Net.DatabaseObjects.GetDataObject(typeof(DbGcMountSystem), DbMsId) as IItemObject)?.Object as DbGcMountSystem;
            }
        }
        #endregion

        #region ICaePersonalUtilitySet

        /// <summary>
        /// Тип БД-идентификатора набора утилит
        /// </summary>
        public Type DbUtilityIdType
        {
            get
            {
                // Creates a throwaway utility set instance only to ask it for its database set
                // type; null if creation fails.
                return (Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType) as AcadUtilitySet)?.GetDbUtilitySetType();
            }
        }
        /// <summary>
        /// Тип объекта набора утилит
        /// </summary>
        public Type PersonalUtilityType => typeof(ScsGutterUtilitySet);
        public AcadUtilitySet PersonalUtility => GetChild<AcadUtilitySet>();
        #endregion
        #region IDbSpecificationObject

        /// <summary>
        /// A support post has no child entries in the bill of materials.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) =>
            new List<IDbSpecificationObject>();
        /// <summary>
        /// Always reported as a single item; assignments to the count, spec flag and id are
        /// ignored.
        /// </summary>
        double IDbSpecificationObject.SpecCount { get => 1; set { } }
        public bool IsSpec { get => true; set { } }
        /// <summary>
        /// The post itself carries no database id; its database link is through DbMsId instead.
        /// </summary>
        int IDbIdProvider.DbId { get => -1; set { } }
        #endregion

        #region ICustomPropetyPage

        bool ICustomPropetyPage.DoAction() => false;
        bool ICustomPropetyPage.IsOwnPropertyPage() => false;
        void ICustomPropetyPage.ShowProprtyPage() { }
        /// <summary>
        /// Relinks before the property page opens so the read-only mount system fields reflect the
        /// current route.
        /// </summary>
        void ICustomPropetyPage.BeforShowPropPage() => LinkToMountSystem();
        void ICustomPropetyPage.AfterShowPropPage() { }
        #endregion

        #region IPropertyGridImageProvider

        /// <summary>
        /// The image comes from the linked mount system when it provides one; null when none is
        /// linked.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => ((IPropertyGridImageProvider)MountSystem)?.PropertyGridImage;
        private void InvokePropertyGridImageChanged() => PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        #endregion

        #region IStructureCompose

        /// <summary>
        /// The post's structure cannot be edited: nothing can be added, moved or removed.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => false;
        bool IStructureCompose.IsCanDownObj => false;
        bool IStructureCompose.IsCanRemoveObj => false;
        bool IStructureCompose.IsCanUpObj => false;
        #endregion
        #region Other

        /// <summary>
        /// Получить иконку объекта
        /// <remarks>Метод используется без указателя "new" для быстрого доступа к иконке</remarks>
        /// </summary>
        public override Enum Image => ObjectLib.WireCommon.Db.Images.uAccess_cable_tray;
        #endregion
    }
}
