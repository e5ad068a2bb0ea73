/*
 * Models one tray layer inside a mount system, identified by a layer number and a number within
 * that layer. From these it derives its display text, its label and the matching knot level of the
 * parent stand. It also works out the width and height taken by its selected bolting, and how high
 * its level sits. AutoSelect fills DbShelfSelection in one of three ways: from the layer's
 * profile, from the user's DbShelf, or from the adaptor service. The width and height figures read
 * that selection, so they reflect the state after the last AutoSelect call. DbShelfFilterSelector
 * lets the property editor narrow DbShelf candidates by routing each one through DbShelfFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.Database_kits;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using static Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem
{
    [ItemSerializable]
    public sealed class DbGcSystemPlain : DbGcMsPart, IDbGcSystemPlain, IDbKitItem
    {
        /// <summary>
        /// Used only by AutoSelect, to link a shelf when automatic selection applies.
        /// </summary>
        private readonly IGcDbAdaptorService _gcDbAdaptorService;
        private int _layerNumber;
        private DbScsGutterBolting _bolting;
        private string _number;

        public DbGcSystemPlain(IGcDbAdaptorService gcDbAdaptorService)
        {
            _gcDbAdaptorService = gcDbAdaptorService;
        }

        /// <summary>
        /// The parameterless constructor gets the adaptor service from the platform container, so a
        /// serializer can build an instance without arguments.
        /// </summary>
        public DbGcSystemPlain() : this(CwPlatform.ResolveNotNull<IGcDbAdaptorService>())
        {
        }

        public override string Text => string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.НесущийЭлемент_0_),Number);

        /// <summary>
        /// Returns the first knot level under the stand whose Number equals LayerNumber. It returns
        /// null when the kit is not a mount system with a stand, or when no level matches.
        /// </summary>
        public DbGcKnotLevel KnotLevel
        {
            get
            {
                if (Kit is not DbGcMountSystem
                    {
                        Stand: { } stand
                    })
                {
                    return null;
                }
                foreach (var dbGcKnotLevel in stand.Stand.GetChildren<DbGcKnotLevel>())
                {
                    if (dbGcKnotLevel.Number == LayerNumber)
                    {
                        return dbGcKnotLevel;
                    }
                }
                return null;
            }
        }

        public double LevelHeight
        {
            get
            {
                if (Kit is not DbGcMountSystem
                    {
                        Stand: { } stand
                    } mountSystem)
                {
                    return 0;
                }

                // For this stand combination, the height is stacked from the plains themselves
                // rather than read from a knot level.
                if (stand.StandType == DbGcKnotStandType.NO &&
                    stand.LevelType == DbGcKnotLevelType.C_BRACKET && 
                    stand.InstallType == DbGcKnotInstallType.NO)
                {
                    var heightForStand = 0.0;
                    // Copied so that sorting does not reorder the mount system's own Plains list.
                    var plains = new List<DbGcSystemPlain>(mountSystem.Plains);
                    // Sorts by descending LayerNumber, so plains on higher layers come first. For
                    // example, plains with Number "1" on layers 3, 2 and 1 with heights 40, 30 and
                    // 20 give layer 1 a height of 40 + 30 = 70.
                    plains.InsertionSort((plain1, plain2) => plain2.LayerNumber.CompareTo(plain1.LayerNumber));

                    foreach (var gcSystemPlain in plains)
                    {
                        if (gcSystemPlain.Number == Number)
                        {
                            if (gcSystemPlain == this)
                            {
                                break;
                            }
                            // Only plains that share this Number add their height, and only those
                            // reached before this plain does.
                            heightForStand += gcSystemPlain.HeightSelection;
                        }
                    }

                    return heightForStand;
                }

                // In every other case the height comes from the matching knot level, or is 0 when
                // no level matches.
                if (KnotLevel is null)
                {
                    return 0;
                }

                return KnotLevel.Height;
            }
        }

        /// <summary>
        /// Builds "layer-letter". For example, layer 3 with Number "2" gives "3-B"; any other
        /// Number, including null, gives the letter N.
        /// </summary>
        public string Label
        {
            get
            {
                string letter;
                switch (Number)
                {
                    case "1":
                        letter = "A";
                        break;
                    case "2":
                        letter = "B";
                        break;
                    default:
                        letter = "N";
                        break;
                }
                return $"{LayerNumber}-{letter}";
            }
        }

        [DatabaseSerializable]
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.НомерЯруса, Category = PlatformLocalizationDictionary.Параметры,
        ReadOnly = true)]
        public int LayerNumber
        {
            get => _layerNumber;
            // Setting the layer raises OnTextChanged, because Text and Category are built from
            // these values.
            set
            {
                _layerNumber = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// This is the bolting the user picked by hand. AutoSelect copies it into DbShelfSelection
        /// only when IsAutoSelection is false.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.Объект,
            Category = PlatformLocalizationDictionary.Параметры,
            HasResetMenuItem = true, EditorType = typeof(DbEditorExistObjectFiltred<DbShelfFilterSelector>))]
        [DynamicPropertyFilter(typeof(IsLinkToDbFieldsAndDbShelf))]
        public DbScsGutterBolting DbShelf
        {
            get => _bolting;
            set
            {
                _bolting = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Decides whether a bolting fits the stand's level type. C_BRACKET and L_BRACKET both need
        /// a console and are told apart by console mount type. NO rejects every bolting, no stand
        /// rejects every bolting, and an unlisted level type throws.
        /// </summary>
        public bool DbShelfFilter(DbScsGutterBolting obj)
        {
            if (Kit is not DbGcMountSystem
                {
                    Stand: { } stand
                })
            {
                return false;
            }

            switch (stand.LevelType)
            {
                case DbGcKnotLevelType.CONSOLE:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE;
                case DbGcKnotLevelType.C_BRACKET:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE &&
                           obj.ConsoleMountType == ScsGcConsoleMountType.CELL;
                case DbGcKnotLevelType.L_BRACKET:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE &&
                           obj.ConsoleMountType == ScsGcConsoleMountType.L_WALL;
                case DbGcKnotLevelType.CROSSBAR:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CROSSBAR;
                case DbGcKnotLevelType.CRAMP:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CRAMP;
                case DbGcKnotLevelType.PROFILE:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE;
                case DbGcKnotLevelType.NO:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        [DatabaseSerializable]
        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Defaults to true, so a new plain takes its shelf from the adaptor service instead of
        /// from DbShelf.
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(101)]
        [Property(Text = WireCommonLocalizationDictionary.АвтоматическийПодборШирины, Category = PlatformLocalizationDictionary.Параметры)]
        [DynamicPropertyFilter(typeof(IsLinkToDbFields))]
        public bool IsAutoSelection { get; set; } = true;


        /// <summary>
        /// Carries no DatabaseSerializable attribute, so it is rebuilt by AutoSelect rather than
        /// stored. It is read-only in the property grid.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.Объект,
            Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(IsLinkToDbFieldsAndNotDbShelf))]
        public DbScsGutterBolting DbShelfSelection { get; set; }

        /// <summary>
        /// Starts at 200 mm. AutoSelect overwrites it for profile levels while IsAutoSelection is
        /// true.
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.ДлинаОтрезкаПрофиля_Мм,
            Category = PlatformLocalizationDictionary.Параметры)]
        [DynamicPropertyFilter(typeof(IsDbProfileLength))]
        public double DbProfileLength { get; set; } = 200;
        
        public override string ToString()
        {
            return Text;
        }


        public override IEnumerable<Enum> Images => new List<Enum> {global::Prisarix.ObjectLib.WireCommon.Db.Images.GcKnotPlain};

        public override string Category => string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Ярус_0_),LayerNumber);
        
        /// <summary>
        /// For perforated-tape stands, or stud stands with no level, the width is the sum of the
        /// gutter depths of child gutters that have a gutter set. For example, depths of 100 and
        /// 150 give 250. Otherwise the width comes from the selection: the profile length for
        /// profile bolting, or the bolting Length.
        /// </summary>
        public double WidthSelection
        {
            get
            {
                if (Kit is DbGcMountSystem
                    {
                        Stand: { } stand
                    })
                {
                    // && binds tighter than ||, so the NO level check applies only to STUD stands.
                    if (stand.StandType == DbGcKnotStandType.PERFOTAPE ||
                        stand.StandType == DbGcKnotStandType.STUD && stand.LevelType == DbGcKnotLevelType.NO)
                    {
                        return Gutters
                            .Where(gutter => gutter.Gutter is not null)
                            .Sum(gutter => gutter.Gutter!.GutterDepth);
                    }
                }

                if (DbShelfSelection is null)
                {
                    return 0;
                }

                if (DbShelfSelection.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE)
                {
                    return DbProfileLength;
                }

                return DbShelfSelection.Length;
            }
        }

        /// <summary>
        /// Gives a height only when the selected bolting is flagged IsHeight. This value is what
        /// LevelHeight stacks up for bracket-only stands.
        /// </summary>
        public double HeightSelection
        {
            get
            {
                if (DbShelfSelection is null)
                {
                    return 0;
                }

                if (DbShelfSelection.IsHeight)
                {
                    return DbShelfSelection.Heigth;
                }

                return 0;
            }
        }
        
        /// <summary>
        /// Builds a new list from the current children on each access.
        /// </summary>
        public List<DbGcSystemGutter> Gutters => GetChildren<DbGcSystemGutter>();


        public void AutoSelect()
        {
            // Cleared first, so every early return below leaves no selection.
            DbShelfSelection = null;
            if (Kit is not DbGcMountSystem
                {
                    Stand: { } stand
                })
            {
                return;
            }
            if (stand.LevelType == DbGcKnotLevelType.NO)
            {
                return;
            }
            // Only the first gutter child drives the selection.
            var dbGcSystemGutter = GetChild<DbGcSystemGutter>();
            // The layer definition is looked up on the stand by both layer number and Number.
            var layer = stand.GetPlain(LayerNumber, Number);
            if (layer is null)
            {
                return;
            }

            // Profile levels always take the layer's profile, even when IsAutoSelection is false.
            // The length follows the gutter only in auto mode: a depth of 100 gives 150.
            if (stand.LevelType == DbGcKnotLevelType.PROFILE)
            {
                DbShelfSelection = layer.Profile;
                if (dbGcSystemGutter is not null && IsAutoSelection && dbGcSystemGutter.Gutter is not null)
                {
                    DbProfileLength = dbGcSystemGutter.Gutter.GutterDepth + 50;
                }
                return;
            }
            // In manual mode the user's DbShelf is used as it stands, even when it is null.
            if (!IsAutoSelection)
            {
                DbShelfSelection = DbShelf;
                return;
            }
            // Without a gutter there is nothing to size the shelf against, so the selection stays
            // null.
            if (dbGcSystemGutter?.Gutter is null)
            {
                return;
            }
            // The service picks a shelf from the gutter, the layer's series and the level type.
            DbShelfSelection = _gcDbAdaptorService.LinkShelf(dbGcSystemGutter, layer.Seria, stand.LevelType);
        }
    }


    /// <summary>
    /// Adapts the editor's object filter to DbShelfFilter on a specific plain.
    /// </summary>
    public class DbShelfFilterSelector : IDbEditorNewObjectFiltred
    {
        private readonly DbGcSystemPlain _dbGc;

        public DbShelfFilterSelector(DbGcSystemPlain dbGc)
        {
            _dbGc = dbGc;
        }


        public object Select(object obj)
        {
            // Anything that is not a bolting reaches DbShelfFilter as null. The bool result is
            // returned boxed as object.
            return _dbGc.DbShelfFilter(obj as DbScsGutterBolting);
        }
    }
}
