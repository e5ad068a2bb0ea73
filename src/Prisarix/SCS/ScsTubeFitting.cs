/*
 * Tube canal fitting record: a database-backed object holding the fitting type, the id of its
 * mount system, arm sizes, and plain and fireproof counts. MountSystem resolves DbMsId through the
 * net's database objects. The specification methods ask the ITbAutoLinker resolved in the
 * constructor for this fitting's database objects within that mount system. The property grid
 * edits the mount system id through DbMsIdProp, whose converter uses TubeFittingDbMsIdPropSelector
 * to offer DbTbMountSystem entries.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Extensions;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.SCS
{
    [SpecTable(Text = WireCommonLocalizationDictionary.FittingReportView, Category = WireCommonLocalizationDictionary.TubeCableTrays)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.FittingReportView, Category = WireCommonLocalizationDictionary.TubeCableTrays)]
    [UgoType(2062, Version = Version, Text = WireCommonLocalizationDictionary.TubeCableMountFitting)]
    [DbMapType(typeof(DbScsTubeFitting))]
    public sealed class ScsTubeFitting : AcadDbData, IFittingDataObject
    {
        /// <summary>
        /// Resolved from the platform when the fitting is constructed and used by GetDbObjects to
        /// produce specification objects.
        /// </summary>
        private readonly ITbAutoLinker _tbAutoLinker;
        /// <summary>
        /// Raw fireproof count; FireFittingCount clamps it when it is read.
        /// </summary>
        private int _fireFittingCount;
        public const int Version = 8;

        [UgoProperty]
        public ScsTubeFittingTypeEnum FittingType { get; set; } = ScsTubeFittingTypeEnum.Straight;

        /// <summary>
        /// Mount system id, where -1 means none; MountSystem then returns null without a lookup.
        /// </summary>
        [UgoProperty]
        public int DbMsId { get; set; } = -1;

        /// <summary>
        /// The four arm sizes default to -1, and ArmsSizes reads and writes all of them together.
        /// </summary>
        [UgoProperty]
        public double MaxW { get; set; } = -1;

        [UgoProperty]
        public double MaxD { get; set; } = -1;

        [UgoProperty]
        public double MinW { get; set; } = -1;

        [UgoProperty]
        public double MinD { get; set; } = -1;

        /// <summary>
        /// Raw fitting count; FittingCount never reports less than 1.
        /// </summary>
        private int _fittingCount = 1;

        public ScsTubeFitting([NotNull] Prisarix.Acad.IAcadNet net)
            : base(net)
        {
            _tbAutoLinker = CwPlatform.ResolveNotNull<ITbAutoLinker>();
        }

        [SpecField(Text = PlatformLocalizationDictionary.DataBase)]
        public DbScsTubeFitting Db => DbRef as DbScsTubeFitting;

        protected override IDbObject EmptyDbRef()
        {
            return DbScsTubeFitting.EmptyObjRef;
        }

        [Property(Text = WireCommonLocalizationDictionary.MountSystemType, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
        [PropertyOrder(101)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<TubeFittingDbMsIdPropSelector>))]
        public int DbMsIdProp { get => DbMsId; set => DbMsId = value; }
        public Type DbMsIdPropType => typeof(DbTbMountSystem);
        public DbTbMountSystem MountSystem
        {
            get
            {
                if (DbMsId == -1)
                {
                    return null;
                }
                // Also yields null when the id is not found or the stored object is not a
                // DbTbMountSystem.
                return (Net.DatabaseObjects.GetDataObject(typeof(DbTbMountSystem), DbMsId) as IItemObject)?.Object as DbTbMountSystem;
            }
        }

        [UgoProperty(DefValue = 1)]
        [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
        [PropertyOrder(201)]
        public int FittingCount
        {
            // Zero or negative stored values read as 1, so a fitting's count is at least 1.
            get { return _fittingCount > 0 ? _fittingCount : 1; }
            set { _fittingCount = value; }
        }
        /// <summary>
        /// Reads are clamped to the range 0 to FittingCount: with a FittingCount of 3, a stored 5
        /// reads as 3 and a stored -2 reads as 0.
        /// </summary>
        [UgoProperty]
        public int FireFittingCount { get => _fireFittingCount < 0 ? 0 : (_fireFittingCount > FittingCount ? FittingCount : _fireFittingCount); set => _fireFittingCount = value; }
        /// <summary>
        /// True when the clamped fireproof count is at least 1.
        /// </summary>
        public bool ContainsFireProofElements()
        {
            return FireFittingCount > 0;
        }
        /// <summary>
        /// Each read builds a new FittingArmSizes from the four properties, so changing the
        /// returned object leaves the fitting unchanged. Assigning null keeps the current sizes.
        /// </summary>
        public FittingArmSizes ArmsSizes
        {
            get
            {
                return new FittingArmSizes() { MaxW = MaxW, MaxD = MaxD, MinW = MinW, MinD = MinD };
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }

        /// <summary>
        /// Returns a new empty list on every call, whatever the filters are.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        public List<IDbSpecificationObject> GetDbObjects(IMarkersFiltersInfo specFiltersInfo, int objCount)
        {
            // A missing mount system or a filter that rejects this fitting yields an empty list
            // without calling the linker.
            Guard.ThrowIf.Argument.IsNull(specFiltersInfo, nameof(specFiltersInfo));
            if (MountSystem == null || !specFiltersInfo.ShowObject(this))
            {
                return new List<IDbSpecificationObject>();
            }
            return GetDbObjects(objCount);
        }

        /// <summary>
        /// Copies this fitting's IsSpec value onto every object returned by the linker.
        /// </summary>
        public List<IDbSpecificationObject> GetDbObjects(int objCount)
        {
            var objs = _tbAutoLinker.GetFittingDbObjects(this, MountSystem, objCount);
            foreach (var o in objs)
            {
                o.IsSpec = IsSpec;
            }
            return objs;
        }

        public override Enum Image
        {
            get
            {
                // Straight, angular and connector-cover fittings map to bend images 2, 1 and 3,
                // and any other type falls back to the angular image.
                switch (FittingType)
                {
                    case ScsTubeFittingTypeEnum.Straight:
                        return ObjectLib.WireCommon.Db.Images.BmpBend2_png;
                    case ScsTubeFittingTypeEnum.Angular:
                        return ObjectLib.WireCommon.Db.Images.BmpBend1_png;
                    case ScsTubeFittingTypeEnum.WithConnectorCover:
                        return ObjectLib.WireCommon.Db.Images.BmpBend3_png;
                }
                return ObjectLib.WireCommon.Db.Images.BmpBend1_png;
            }
        }

        /// <summary>
        /// Reads true when the fitting has an AcId and false when its AcId is null.
        /// </summary>
        public bool DontUseMe
        {
            get
            {
                if (AcId.IsNull == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
            }
        }
        public bool IsDoCheckOnDbRef => true;
    }
    /// <summary>
    /// Tells the DbIdConverterWithSelector on DbMsIdProp to offer DbTbMountSystem objects.
    /// </summary>
    public class TubeFittingDbMsIdPropSelector : IObjectTypeSelector
    {
        public System.Type SelectType()
        {
            return typeof(DbTbMountSystem);
        }
    }
}
