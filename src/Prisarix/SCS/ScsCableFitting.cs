/*
 * Describes a cable fitting that refers to a mount-system catalog entry by DbMsId and produces
 * specification objects for it. MountSystem looks that id up in the net's database objects; it
 * gives null for the -1 sentinel or when the entry is not a DbCcMountSystem. Both spec list entry
 * points return an empty list when no mount system is found. Otherwise the injected ICcAutoLinker
 * builds the list from this fitting, its mount system and a count, and each returned item receives
 * this object's IsSpec flag. Counts are clamped on read, arm sizes travel as a FittingArmSizes
 * snapshot, and Image picks an icon from FittingType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using JetBrains.Annotations;

namespace Prisarix.SCS
{
    /// <summary>
    /// Объект "Фитинг".
    /// </summary>
    [DbMapType(typeof(DbScsCableFitting))]
    [SpecTable(Text = WireCommonLocalizationDictionary.ScsCableFittingSpecName, Category = WireCommonLocalizationDictionary.ScsCableFittingCategory)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.ScsCableFittingSpecName, Category = WireCommonLocalizationDictionary.ScsCableFittingCategory)]
    [UgoType((int)ScsDevices.CableFitting, Version = Version, Text = WireCommonLocalizationDictionary.EFType)]
    public sealed class ScsCableFitting : AcadDbData, IFittingDataObject
    {
        /// <summary>
        /// Builds the specification objects in GetDbObjects; it is set once per instance and never
        /// replaced.
        /// </summary>
        private readonly ICcAutoLinker _ccAutoLinker;
        /// <summary>
        /// Raw stored value; FireFittingCount clamps it on every read instead of on write.
        /// </summary>
        private int _fireFittingCount;
        /// <summary>
        /// Raw stored value, starting at 1; the FittingCount getter turns 0 or negative values into
        /// 1.
        /// </summary>
        private int _fittingCount = 1;
        /// <summary>
        /// Constructor by <see cref="IAcadNet" />
        /// </summary>
        public ScsCableFitting(IAcadNet net) : base(net)
        {
            // Each fitting resolves its own linker from the platform container when it is
            // constructed.
            _ccAutoLinker = CwPlatform.ResolveNotNull<ICcAutoLinker>();
        }

        /// <summary>
        /// Тип фитинга
        /// </summary>
        [UgoProperty]
        public ScsCableFittingTypeEnum FittingType { get; set; } = ScsCableFittingTypeEnum.LeftTurn;

        /// <summary>
        /// Идентификатор ДБ системы крепления
        /// </summary>
        [UgoProperty]
        public int DbMsId { get; set; } = -1;

        /// <inheritdoc />
        /// <summary>
        /// Ссылка на БД
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbPosName)]
        public DbScsCableFitting Db => DbRef as DbScsCableFitting;

        /// <summary>
        /// Версия сериализации объекта
        /// </summary>
        public const int Version = 8;


        /// <inheritdoc />
        protected override IDbObject EmptyDbRef()
          => DbScsCableFitting.EmptyObjRef;

        /// <summary>
        /// Максимальная высота полок лотка
        /// </summary>
        [UgoProperty]
        public double MaxW { get; set; } = -1.0d;

        /// <summary>
        /// Максимальная ширина полок лотка
        /// </summary>
        [UgoProperty]
        public double MaxD { get; set; } = -1.0d;

        /// <summary>
        /// Минимальная высота полок лотка. Используется для объектов с одинаковыми размерами.
        /// </summary>
        [UgoProperty]
        public double MinW { get; set; } = -1.0d;

        /// <summary>
        /// Минимальная ширина полок лотка.  Используется для объектов с одинаковыми размерами.
        /// </summary>
        [UgoProperty]
        public double MinD { get; set; } = -1.0d;

        /// <inheritdoc />
        public override string ToString() => Db.DbName;

        /// <summary>
        /// Типоразмер - свойство.
        /// Примечание: сохранено для обратной совместимости.
        /// Должно искчезнуть в будущем.
        /// Использовать <see cref="P:Prisarix.SCS.ScsCableFitting.Db" /> для получения типоразмера.
        /// </summary>
        [PropertyOrder(101)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<CabelFittingDbMsIdPropSelector>))]
        [Property(Text = WireCommonLocalizationDictionary.CcMSDbObjName, Category = PlatformLocalizationDictionary.CommonCategoryName, ReadOnly = true)]
        public int DbMsIdProp
        {
            // Pure pass-through: a write goes straight to DbMsId with no check that the id exists.
            set => DbMsId = value;
            get => DbMsId;
        }

        /// <summary>
        /// Тип элемента типоразмера - свойства. 
        /// Примечание: сохранено для обратной совместимости.
        /// Должно искчезнуть в будущем.
        /// Использовать <see cref="P:Prisarix.SCS.ScsCableFitting.Db" /> для получения типоразмера.
        /// </summary>
        public Type DbMsIdPropType => typeof(DbCcMountSystem);

        /// <summary>
        /// Спецификационный список объектов каталога (для спецификации).
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.SpecItemListName, Category = CaeModelLocalizationDictionary.CommonSpecCatName, ReadOnly = true)]
        public List<IDbSpecificationObject> DbObjectsPrp
        {
            // Returns an empty list when no mount system resolves; otherwise links the mount
            // system to the database before asking for objects counted by FittingCount.
            get
            {
                DbCcMountSystem mountSystem = MountSystem;
                if (mountSystem == null)
                    return new List<IDbSpecificationObject>();
                // Linking happens before GetDbObjects, which hands MountSystem to the auto-linker.
                mountSystem.LinkToDb();
                return GetDbObjects(FittingCount);
            }
        }

        /// <summary>
        /// Resolved anew on every read from DbMsId, so changing DbMsId changes the result
        /// immediately.
        /// </summary>
        [UsedImplicitly]
        public DbCcMountSystem MountSystem
        {
            get
            {
                // -1 is the "no mount system" sentinel and skips the database lookup entirely.
                if (DbMsId == -1)
                    return null;
                // проверка DbMsId делается здесь, т.к. в качестве данных (первоисточники) могут выступать старые типоразмеры
                return (Net.DatabaseObjects.GetDataObject(typeof(DbCcMountSystem), DbMsId)?.Object as DbCcMountSystem);
            }
        }

        /// <summary>
        /// Количество фитингов в сборке.
        /// </summary>
        [UgoProperty(DefValue = 1)]
        [PropertyOrder(201)]
        [Property(Text = PlatformLocalizationDictionary.CountTypeCount, Category = PlatformLocalizationDictionary.CommonCategoryName, ReadOnly = true)]
        public int FittingCount
        {
            // A stored 0 or -3 reads as 1 and a stored 4 reads as 4, so at least one fitting is
            // always reported.
            get
            {
                if (_fittingCount <= 0)
                    return 1;
                return _fittingCount;
            }
            // Stores the value as given, including zero or negative values, which the getter
            // hides.
            set => _fittingCount = value;
        }

        /// <summary>
        /// Количество фитингов с огнезащитой.
        /// </summary>
        [UgoProperty]
        public int FireFittingCount
        {
            // Clamped to the range 0..FittingCount: with FittingCount 3, a stored 5 reads as 3 and
            // a stored -1 reads as 0.
            get
            {
                if (_fireFittingCount < 0)
                    return 0;
                // The upper bound uses the clamped FittingCount, so a stored fitting count of 0
                // and a fire count of 2 read as 1.
                if (_fireFittingCount > FittingCount)
                    return FittingCount;
                return _fireFittingCount;
            }
            set => _fireFittingCount = value;
        }

        /// <summary>
        /// Содержит ли <see cref="T:Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits.DbScsCableFitting" /> в составе огнезащищенные элементы.
        /// </summary>
        public bool ContainsFireProofElements() => FireFittingCount > 0;

        /// <inheritdoc />
        public FittingArmSizes ArmsSizes
        {
            // Each read builds a new object, so changing the returned sizes has no effect until
            // they are assigned back.
            get => new FittingArmSizes { MaxW = MaxW, MaxD = MaxD, MinW = MinW, MinD = MinD };
            set
            {
                // Assigning null is ignored and keeps the current four sizes.
                if (value is null)
                    return;
                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }

        /// <inheritdoc />
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
          => new List<IDbSpecificationObject>();

        /// <inheritdoc />
        public List<IDbSpecificationObject> GetDbObjects(IMarkersFiltersInfo specFiltersInfo, int objCount)
        {
            // A null filter throws; the result is empty when no mount system resolves or the
            // filter hides this object, and is otherwise counted by objCount.
            Guard.ThrowIf.Argument.IsNull(specFiltersInfo, nameof(specFiltersInfo));
            return MountSystem is null || !specFiltersInfo.ShowObject(this)
                          ? new List<IDbSpecificationObject>()
                          : GetDbObjects(objCount);
        }

        /// <summary>
        /// Возвращает CMS объекты, характерные для этого объекта.
        /// </summary>
        /// <param name="objCount">Тип подсчета количества</param>
        public List<IDbSpecificationObject> GetDbObjects(int objCount)
        {
            // MountSystem is passed as is; both callers in this class check it for null first.
            var result = _ccAutoLinker.GetFittingDbObjects(this, MountSystem, objCount);
            // Each returned item is changed in place to take this fitting's IsSpec flag.
            foreach (var item in result)
                item.IsSpec = IsSpec;
            return result;
        }

        /// <inheritdoc />
        public bool DontUseMe
        {
            // False for an object with a null AcId; otherwise true exactly when DbMsId resolves to
            // a mount system.
            get
            {
                if (AcId.IsNull)
                    return false;
                // Экземпляр является корректным, если его фитинг есть в БД 
                return !(MountSystem is null);
            }
            // Writes are ignored; the value is always computed.
            set { }
        }

        /// <summary>
        /// Always true for this type.
        /// </summary>
        public bool IsDoCheckOnDbRef => true;

        /// <inheritdoc />
        public override Enum Image
        {
            get
            {
                // Only the four turn types have their own icons; any other value, such as
                // CableCork, falls to the right vertical turn icon.
                switch (FittingType)
                {
                    case ScsCableFittingTypeEnum.LeftTurn:
                        return ObjectLib.WireCommon.Db.Images.EclMalogabaritnyjIzgibLeftImage;
                    case ScsCableFittingTypeEnum.LeftVerticalTurn:
                        return ObjectLib.WireCommon.Db.Images.EclMalogabaritnyjIzgibLeftVerticalImage;
                    case ScsCableFittingTypeEnum.RightTurn:
                        return ObjectLib.WireCommon.Db.Images.EclMalogabaritnyjIzgibRightImage;
                    case ScsCableFittingTypeEnum.RightVerticalTurn:
                        return ObjectLib.WireCommon.Db.Images.EclMalogabaritnyjIzgibRightVerticalImage;
                    default:
                        return ObjectLib.WireCommon.Db.Images.EclMalogabaritnyjIzgibRightVerticalImage;
                }
            }
        }
    }
}
