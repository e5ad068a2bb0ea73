/*
 * Models a ground-canal mount configuration as a tree of DbGcSystemPlain children, each created
 * holding one DbGcSystemGutter, and flattens that tree through Plains and Gutters for label lookup
 * and fire-proof summaries. Assigning a different Stand rebuilds the tree from the stand's levels
 * and plains unless the object is being serialized. OnCreateInDb seeds a single plain instead.
 * SetCanal makes sure a stand exists before putting the canal into the first plain's gutter.
 * LinkToDb hands the object to the adaptor service first and then lets every plain auto-select,
 * while pictures come from the resolved picture generator.
 */
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.Reflection;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

[ItemSerializable]
[DataType(Text = WireCommonLocalizationDictionary.КонфигурацииТрассЛотков,
    Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_КонфигурацииКНС)
]
[DbConverter(typeof(DbGcMountSystemConverter))]
public sealed class DbGcMountSystem : DbCanalMountSystem, IPropertyGridImageProvider, IDbGcMountSystem
{
    #region Field's

    private IImageSource _bitmapOnLevel;
    private DbScsGutterUtilitySet _stand;
    private readonly IPictureGenarator _pictureGenarator;
    private readonly IGcDbAdaptorService _gcDbAdaptorService;
    /// <summary>
    /// The default of 1.5 matches both the setter's fallback and the DefaultValue declared on
    /// PostDistance.
    /// </summary>
    private double _postDistance = 1.5d;

    #endregion

    #region Constructor's

    /// <summary>
    /// Both services are resolved once and kept readonly; Bitmap, GetBitmapOnLevel and LinkToDb
    /// depend on them.
    /// </summary>
    public DbGcMountSystem(IContainer container)
    {
        IsCategorized = true;
        _pictureGenarator = container.Resolve<IPictureGenarator>();
        _gcDbAdaptorService = container.Resolve<IGcDbAdaptorService>();
    }

    public DbGcMountSystem() : this(CwPlatform.ResolveNotNull<IContainer>())
    {
    }

    #endregion

    #region Overrides of ItemComposite

    /// <summary>
    /// Returns an empty list whatever onlyImage is, so no context commands are offered for this
    /// object.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool onlyImage)
    {
        return new List<ContextMenuCommandItem>();
    }

    #endregion

    #region Implementation of IReadOnlyPictureProvider

    /// <summary>
    /// Produces a fresh picture at base level 0 on every read and does not touch the _bitmapOnLevel
    /// cache.
    /// </summary>
    public override IImageSource Bitmap => _pictureGenarator.GeneratePicture(this, 0, null);

    public override IImageSource GetBitmapOnLevel(double baseLevel = 0, bool mirror = false)
    {
        double bitmapLength;
        // The previous image is passed back to the generator and replaced by its result; the
        // bitmapLength output is discarded.
        _bitmapOnLevel = _pictureGenarator.GeneratePicture(this,
            baseLevel, mirror, out bitmapLength, _bitmapOnLevel);
        return _bitmapOnLevel;
    }

    public override bool HasBitmap => true;

    #endregion

    #region EmptyObjRef

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so the value is shared by every instance and SetEmptyObject on any one of them
    /// replaces it for all.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Builds the same shape CreateGutterStructure makes for each stand plain: one plain on layer 1
    /// numbered "1", holding one new gutter.
    /// </summary>
    public override void OnCreateInDb()
    {
        var knot = new DbGcSystemPlain { LayerNumber = 1, Number = "1" };
        Children.Add(knot);
        var gutter = new DbGcSystemGutter();
        knot.Children.Add(gutter);
    }

    #endregion

    #region Stand

    /// <summary>
    /// Стойка
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.КонфигурацияУзлаКрепления,
        Category = PlatformLocalizationDictionary.ОбщиеПараметры_)]
    public DbScsGutterUtilitySet Stand
    {
        get => _stand;
        set
        {
            // Reassigning the same instance returns early, so it raises no text change and keeps
            // the current children.
            if (ReferenceEquals(_stand, value))
            {
                return;
            }
            _stand = value;
            OnTextChanged();

            // During serialization only the field and the text change are applied and the existing
            // children stay; otherwise the tree is rebuilt, dropping any gutter settings the
            // current children hold.
            if (IsDbSerialization)
            {
                return;
            }

            CreateGutterStructure(value);
        }
    }

    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.РекомендуемаяЧастотаУстановкиУзловКрепления_М,
        DefaultValue = 1.5, Category = PlatformLocalizationDictionary.ОбщиеПараметры_,
        Description = WireCommonLocalizationDictionary.РекомендуемаяЧастотаУстановкиУзловКрепленийПриМаксимальнойНагрузке)]
    public override double PostDistance
    {
        get
        {
            return _postDistance;
        }
        set
        {
            // Zero, negative and NaN values all fail the check and fall back to 1.5: setting 0
            // gives 1.5, while 2.0 is kept.
            _postDistance = value > 0 ? value : 1.5;
        }
    }

    /// <summary>
    /// Forwards to PostDistance so the same fallback applies; the filter decides when this copy is
    /// shown under technical parameters.
    /// </summary>
    [PropertyOrder(100)]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Db.PropertyVisible.PropertyVisible.AppTypeIsScsOrOps))]
    [Property(Text = WireCommonLocalizationDictionary.ЧастотаУстановкиСтоек_М,
        Category = WireCommonLocalizationDictionary.ТехническиеПараметры)]
    public double PostDistancePrp { get => PostDistance; set => PostDistance = value; }


    /// <summary>
    /// Children are cleared first, so a null stand leaves the object empty. A stand with two levels
    /// of two plains each yields four plains, numbered by level number and plain number, each with
    /// a new empty gutter.
    /// </summary>
    private void CreateGutterStructure(IDbScsGutterUtilitySet knot)
    {
        Children.Clear();
        if (knot == null)
        {
            return;
        }

        foreach (var level in knot.Stand.Levels)
        {
            foreach (var plain in level.Plains)
            {
                var mountSystemGutterPlain = new DbGcSystemPlain { LayerNumber = level.Number, Number = plain.Number };
                Children.Add(mountSystemGutterPlain);
                var moutnGutter = new DbGcSystemGutter();
                mountSystemGutterPlain.Children.Add(moutnGutter);
            }
        }
    }

    #endregion

    public List<DbGcSystemPlain> Plains => GetChildren<DbGcSystemPlain>();

    /// <summary>
    /// Builds a new list on each read, in plain order and then child order, so callers that read it
    /// twice walk the tree twice.
    /// </summary>
    public List<DbGcSystemGutter> Gutters
    {
        get
        {
            var gutters = new List<DbGcSystemGutter>();
            foreach (var plain in Plains)
            {
                gutters.AddRange(plain.GetChildren<DbGcSystemGutter>());
            }
            return gutters;
        }
    }

    /// <summary>
    /// A missing stand is created and initialised before assignment so the setter can build plains
    /// from it. Only the first plain's gutter receives the canal; a canal that is not a
    /// DbScsGutterCanal sets that gutter to null.
    /// </summary>
    public override void SetCanal(object canal)
    {
        if (Stand == null)
        {
            var dbScsGutterUtilitySet = new DbScsGutterUtilitySet();
            dbScsGutterUtilitySet.OnCreateInDb();
            Stand = dbScsGutterUtilitySet;
        }

        if (Plains.Count > 0)
        {
            var gutter = Plains[0].GetChild<DbGcSystemGutter>();
            if (gutter != null)
            {
                gutter.Gutter = canal as DbScsGutterCanal;
            }
        }
    }

    #region Shelf

    /// <summary>
    /// Shelf and Post are plain child lookups; the converter reads both before it clears the
    /// children.
    /// </summary>
    public DbGcMsShelf Shelf => GetChild<DbGcMsShelf>();

    #endregion

    #region Post

    public DbGcMsPost Post => GetChild<DbGcMsPost>();

    #endregion

    #region Overrides of DbCanalMountSystem

    /// <summary>
    /// The adaptor service links the object first; each plain then runs AutoSelect on that linked
    /// state.
    /// </summary>
    public override void LinkToDb()
    {
        _gcDbAdaptorService.LinkToDbGc(this);
        foreach (var plain in Plains)
        {
            plain.AutoSelect();
        }
    }

    #endregion

    IImageSource IPropertyGridImageProvider.PropertyGridImage => Bitmap;

    #region Implementation of IDbGcMountSystem

    IDbScsGutterUtilitySet IDbGcMountSystem.Stand => Stand;

    /// <summary>
    /// Returns the first gutter whose label matches, or null if none does.
    /// </summary>
    public DbGcSystemGutter GetGutter(string gutterLabel)
    {
        return Gutters.FirstOrDefault(gutter => gutter.Label == gutterLabel);
    }

    #endregion

    #region Implementation of IFireProofElement

    public override FireProofCableMode FireProofCableMode
    {
        get
        {
            // With no gutters at all both All checks pass, so the first one wins and the result is
            // NoFireProof. Two gutters, one with a FireProof system and one with none, give
            // Combine.
            if (Gutters.All(gutter => gutter.FireProofCableSystemProp == null))
            {
                return FireProofCableMode.NoFireProof;
            }
            if (Gutters.All(gutter => gutter.FireProofCableSystemProp != null
                                      && gutter.FireProofMode == FireProofCableMode.FireProof))
            {
                return FireProofCableMode.FireProof;
            }
            return FireProofCableMode.Combine;
        }
        // Assignments are ignored; the mode is always derived from the gutters.
        set { }
    }

    public override string FireProofCableSystems
    {
        get
        {
            // Joins the gutters' system names with ", " in gutter order, a missing name counting
            // as an empty string; names "A" and "B" give "A, B".
            var fireProofCableSystems = string.Empty;
            foreach (var gutter in Gutters)
            {
                if (gutter.FireProofCableSystemProp != null)
                {
                    var dbName = gutter.FireProofCableSystemProp.DbName ?? string.Empty;
                    fireProofCableSystems =
                        fireProofCableSystems.IsEmpty() ? dbName : $"{fireProofCableSystems}, {dbName}";
                }
            }
            return fireProofCableSystems;
        }
    }

    #endregion
}
