/*
 * Models a tube route configuration. It is a mount-system record that points at one
 * DbScsTubeCanal, owns a DbTbMsMount child created along with it, and works out which angle,
 * triple and cross fitting series go with the tube's series. Those series come from
 * DbScsTubeSeriaConfigiration records whose TubeSeria equals the tube's DbSeries, and they fall
 * back to the tube's own series when no record matches. An ITbDbAdaptorService, either injected or
 * resolved from CwPlatform, links the configuration to the database. It is called from LinkToDb
 * and from a context-menu command that then opens a dialog showing CanalFittings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Configuration record for a tube route. It is categorized, it is serialized as an item, and
    /// it takes its fitting series from the chosen tube.
    /// </summary>
    [ItemSerializable]
	[DataType(Text = WireCommonLocalizationDictionary.КонфигурацииТрассТруб, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_КонфигурацииКНС)]
    public sealed class DbTbMountSystem : DbCcMountFireProofMountSystem
    {
	    /// <summary>
	    /// Used by both LinkToDb and the menu command, so both paths share the same linking logic.
	    /// </summary>
	    private readonly ITbDbAdaptorService _tbDbAdaptorService;

	    /// <summary>
	    /// IsCategorized is set here so it is true whichever constructor is used.
	    /// </summary>
	    public DbTbMountSystem(ITbDbAdaptorService    tbDbAdaptorService)
	    {
		    IsCategorized = true;
		    _tbDbAdaptorService = tbDbAdaptorService;
	    }

	    /// <summary>
	    /// The parameterless constructor resolves the adaptor service from CwPlatform through
	    /// ResolveNotNull.
	    /// </summary>
	    public DbTbMountSystem()
		    :this(CwPlatform.ResolveNotNull<ITbDbAdaptorService>())
	    {
		    
	    }

        /// <summary>
        /// The base menu items come first, and the check command is added after them.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
	        var list = new List<ContextMenuCommandItem>();
	        list.AddRange(base.GetMenuItems(isReadOnly));
	        // In read-only mode only the base items are offered.
	        if (!isReadOnly)
	        {
		        var linkItem = new ContextMenuCommandItem("_checkFittingAutoselection")
		        {
			        Text = WireCommonLocalizationDictionary.ПроверитьПодборСоединительныхЭлементов.GetLocalizedString(),
			        Image = Prisarix.ObjectLib.WireCommon.Db.Images.ChooseButton,
			        ClickDelegate = LinkItemClick
		        };
		        list.Add(linkItem);
	        }
	        return list;
        }

        /// <summary>
        /// Handler for the check command: it links the configuration, then shows its CanalFittings
        /// in a modal form.
        /// </summary>
        private void LinkItemClick(MenuItemClickEventArgs eventArgs)
        {
	        // This is the same call LinkToDb makes. It runs before CanalFittings is passed to the
	        // form.
	        _tbDbAdaptorService.LinkToDbTb(this);
            
            var form = new UppForm
            {
	            Text = WireCommonLocalizationDictionary.ПроверкаПодбораСоединительныхЭлементов.GetLocalizedString(),
	            Upp = { ShowToolStrip = false }
            };

            // Selects the fittings object into the form, so its read-only bend, triple and cross
            // lists are what the dialog shows.
            form.SelectObject(CanalFittings);
            form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
        }

        /// <summary>
        /// Every new configuration gets one DbTbMsMount child. Mount and PostDistance depend on
        /// that child being present.
        /// </summary>
        public override void OnCreateInDb()
        {
	        var tbDbMountSystem = new DbTbMsMount();
	        Children.Add(tbDbMountSystem);
        }

        public override void SetCanal(object canal)
        {
	        // The "as" cast means any object that is not a DbScsTubeCanal, including null, leaves
	        // TubeCanal null.
	        TubeCanal = canal as DbScsTubeCanal;
	    }

        [PropertyOrder(103)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.Труба, Category = WireCommonLocalizationDictionary.Труба, HasResetMenuItem = true)]
        [Property(Text = WireCommonLocalizationDictionary.Труба, Category = WireCommonLocalizationDictionary.Труба, HasResetMenuItem = true, EditorType = typeof(Prisarix.Data.Forms.Design.DbEditorExistObjectNotFiltred))]
        public DbScsTubeCanal TubeCanal
        {
            get; set;
        }

        /// <summary>
        /// Looks up the mount child on each read. It is null until OnCreateInDb or loading has
        /// added one.
        /// </summary>
        public DbTbMsMount Mount => GetChild<DbTbMsMount>();

        public override void SetEmptyObject(IDbObject emptyObject)
        {
	        EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        public override void LinkToDb()
        {
	        _tbDbAdaptorService.LinkToDbTb(this);
        }

        public TubeCanalFittings CanalFittings{ get; set; }

        /// <summary>
        /// Example: for a tube of series "A" and a configuration record with TubeSeria "A" and
        /// CrossSeria "B", the result is "B". With no matching record it is "A", and with no tube
        /// it is empty. TripleSeriaValue and AngleSeriaValue follow the same steps.
        /// </summary>
        public string CrossSeriaValue
        {
	        get
	        {
		        // The predicate rejects every record while TubeCanal is null, so the array is
		        // empty in that case.
		        var arr = DataSource.Select<DbScsTubeSeriaConfigiration>(seria =>
		        {
			        if (seria == null) return false;
			        if (TubeCanal == null) return false;
			        if (seria.TubeSeria != TubeCanal.DbSeries) return false;
			        return true;
		        });

		        // When several records match the tube series, only the first one returned by
		        // Select is used.
		        if (arr.Length != 0)
			        return arr[0].CrossSeria;
		        if (TubeCanal != null)
			        return TubeCanal.DbSeries;
		        return string.Empty;
	        }
        }

        public string TripleSeriaValue
        {
	        get
	        {
		        var arr = DataSource.Select<DbScsTubeSeriaConfigiration>(seria =>
		        {
			        if (seria == null) return false;
			        if (TubeCanal == null) return false;
			        if (seria.TubeSeria != TubeCanal.DbSeries) return false;
			        return true;
		        });

		        if (arr.Length != 0)
			        return arr[0].TripleSeria;
		        if (TubeCanal != null)
			        return TubeCanal.DbSeries;
		        return string.Empty;
	        }
        }

        public string AngleSeriaValue
        {
	        get
	        {
		        var arr = DataSource.Select<DbScsTubeSeriaConfigiration>(seria =>
		        {
			        if (seria == null) return false;
			        if (TubeCanal == null) return false;
			        if (seria.TubeSeria != TubeCanal.DbSeries) return false;
			        return true;
		        });

		        if (arr.Length != 0)
			        return arr[0].AngleSeria;
		        if (TubeCanal != null)
			        return TubeCanal.DbSeries;
		        return string.Empty;
	        }
        }

        public override double PostDistance
        {
            // With no mount child the post distance reads as 1.0, and assignments are dropped.
            get => Mount?.PostDistance ?? 1.0;
            set
            {
                if (Mount != null)
                    Mount.PostDistance = value;
            }
        }

        /// <summary>
        /// These private filters let the series converters list only fittings of one kind. The
        /// second argument of Filter is ignored.
        /// </summary>
        private class DbScsTubeAngleSeriaFilter : IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            public bool Filter(DbScsTubeFitting fitting, object currentObject)
            {
                return fitting.FittingType == ScsTubeFittingTypeEnum.ANGLE;
            }
        }
        private class DbScsTubeTripleSeriaFilter: IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            public bool Filter(DbScsTubeFitting fitting, object currentObject)
            {
                return fitting.FittingType == ScsTubeFittingTypeEnum.TRIPLE;
            }
        }

        private sealed class DbScsTubeCrossSeriaFilter : IDbSeriaObjectFilter<DbScsTubeFitting>
        {
            public bool Filter(DbScsTubeFitting fitting, object currentObject)
            {
                return fitting.FittingType == ScsTubeFittingTypeEnum.CROSS;
            }
        }

        /// <summary>
        /// Read-only static that is always true. It is the same for every configuration.
        /// </summary>
        public static bool AutomaticallyCalculatePost { get; } = true;

        /// <summary>
        /// The series properties below are computed from TubeCanal and are not saved
        /// (NotSerialize). Their TypeConverters supply the value lists shown in the grid.
        /// </summary>
        [PropertyOrder(199)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsTubeSeriaConfigiration>))]
        public string TubeConfiguration
        {
            get
            {
                return TubeCanal ==null ? string.Empty : TubeCanal.DbSeries;
            }
            set
            {
                
            }
        }

        [PropertyOrder(200)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsTubeCanal>))]
        public string TubeSeria
        {
            get
            {
                return TubeCanal == null ? string.Empty : TubeCanal.DbSeries;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Angle series offered in the grid. The list comes from angle fittings, and the value
        /// comes from AngleSeriaValue.
        /// </summary>
        [PropertyOrder(201)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsTubeFitting, DbScsTubeAngleSeriaFilter>))]
        public string AngleSeria
        {
            get { return AngleSeriaValue; }
            set
            {
                
            }
        }

        [PropertyOrder(204)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsTubeFitting, DbScsTubeTripleSeriaFilter>))]
        public string TripleSeria
        {
            get { return TripleSeriaValue; }
            set
            {
                
            }
        }

        [PropertyOrder(204)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [TypeConverter(typeof(DbSeriesValueListConverter<DbScsTubeFitting, DbScsTubeCrossSeriaFilter>))]
        public string CrossSeria
        {
            get { return CrossSeriaValue; }
            set
            {
                
            }
        }
        
        /// <summary>
        /// Each read returns a new one-element list holding the tube mount-system image.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.TubeMountSystem };
    }
}
