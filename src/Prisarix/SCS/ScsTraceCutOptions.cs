/*
 * Holds the settings used to draw a trace cut, and marks them with attributes for a property
 * editor and for serialization. The settings cover altitude and size types, their positions, text
 * sizes, name patterns and spacing distances. Each setter with a backing field stores its value
 * and, while an edit session is open, raises Modify. BeginEdit opens the session and EndEdit
 * closes it, so callers that want change tracking assign values in between and read Modify
 * afterwards. Copy builds a new instance through the same setters, and Refresh has no effect.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Design;
using Prisarix.CAE;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// Options for drawing a trace cut. Every setter below sets Modify only between BeginEdit and
/// EndEdit, so setting values in the constructor, in Copy or outside an edit session never marks
/// the object as changed.
/// </summary>
[UgoType(2093, Text = "TraceCutOptions", Version = Version, IsVisibleInUgoEditor = false)]
public class ScsTraceCutOptions : IRefreshableObject, ISettingItem
{
    /// <summary>
    /// This auto-property has no setter logic, so changing BaseLevel never raises Modify, even
    /// inside an edit session.
    /// </summary>
    [PropertyOrder(305)]
    [Serialize]
    [Property(Text = WireCommonLocalizationDictionary.BaseLevelSetting, Category = WireCommonLocalizationDictionary.TraceCutSettings)]
    public LevelBaseType BaseLevel { get; set; } = LevelBaseType.AbsoluteLevel;

    /// <summary>
    /// These backing fields get their starting values from the constructor rather than from
    /// initializers, except the two pattern strings, which the constructor does not touch.
    /// </summary>
    private AltitudeType _altitudeType;
    private VertucalSizeType _vertucalSizeType;
    private HorizontalSizeType _horizontalSizeType;
    private bool _drawFootplate;
    private AltitudePositionType _altitudePositionType;
    private VertucalSizePositionType _vertucalSizePositionType;
    private HorizontalSizePositionType _horizontalSizePositionType;
    private double _titleTextSize;
    private double _noteTextSize;
    private double _verticalChainVerticalClearance;
    private double _cutVerticalChain;
    private double _cutAltitude;
    private double _horizontalChainHorizontalClearance;
    private double _cutHorizontalChain;
    private double _cutTitle;
    private double _cutNoteDistance;
    private double _cutBetweenNotes;
    /// <summary>
    /// Both patterns start as empty strings rather than null, but their setters accept any value,
    /// null included.
    /// </summary>
    private string _titlePattern = String.Empty;
    private string _notePattern = String.Empty;

    /// <summary>
    /// Bumping Version changes the value passed to the UgoType attribute above.
    /// </summary>
    public const int Version = 2;

    /// <summary>
    /// The defaults are set through the properties, but _inRefresh is still false here, so Modify
    /// stays false.
    /// </summary>
    public ScsTraceCutOptions()
    {
        // Position types are set before size types, but each setter touches only its own field, so
        // the order of these assignments does not matter.
        AltitudePositionType = AltitudePositionType.PLAIN;
        VertucalSizePositionType = VertucalSizePositionType.NONE;
        HorizontalSizePositionType = HorizontalSizePositionType.FOOTPLATE_BACK;

        AltitudeType = AltitudeType.LEVELS_CLEARANCE;
        VertucalSizeType = VertucalSizeType.LEVELS_CLEARANCE;
        HorizontalSizeType = HorizontalSizeType.PLAINS;

        // These distances carry no range check in their setters, so zero or negative values would
        // be stored exactly as given.
        CutAltitude = 8;
        CutVerticalChain = 8;
        VerticalChainVerticalClearance = 14;
        CutHorizontalChain = 8;
        HorizontalChainHorizontalClearance = 14;
        CutTitle = 5;
        CutNoteDistance = 20;
        CutBetweenNotes = 3;
        DrawFootplate = true;
        NoteTextSize = 2.5;
        TitleTextSize = 2.5;
    }

    /// <summary>
    /// Copy carries over every setting, including BaseLevel, TitlePattern and NotePattern.
    /// DimensionStyle is assigned, but its setter ignores the value.
    /// </summary>
    public ScsTraceCutOptions Copy()
    {
        // The object initializer runs after the constructor, so each value first takes its default
        // and is then overwritten through its setter. Because the new instance never had BeginEdit
        // called, its Modify stays false. SubProperty is not among the assigned values, so the
        // copy keeps its default of false.
        return new ScsTraceCutOptions
        {
            AltitudePositionType = AltitudePositionType,
            VertucalSizePositionType = VertucalSizePositionType,
            HorizontalSizePositionType = HorizontalSizePositionType,

            AltitudeType = AltitudeType,
            VertucalSizeType = VertucalSizeType,
            HorizontalSizeType = HorizontalSizeType,

            CutAltitude = CutAltitude,
            CutVerticalChain = CutVerticalChain,
            VerticalChainVerticalClearance = VerticalChainVerticalClearance,
            CutHorizontalChain = CutHorizontalChain,
            HorizontalChainHorizontalClearance = HorizontalChainHorizontalClearance,
            CutTitle = CutTitle,
            CutNoteDistance = CutNoteDistance,
            CutBetweenNotes = CutBetweenNotes,
            DrawFootplate = DrawFootplate,
            DimensionStyle = DimensionStyle,
            NoteTextSize = NoteTextSize,
            TitleTextSize = TitleTextSize,
            BaseLevel = BaseLevel,
            TitlePattern = TitlePattern,
            NotePattern = NotePattern,
        };
    }

    #region Настройки габаритов

    /// <summary>
    /// The size and footplate settings below share one setter pattern, so whatever holds for
    /// AltitudeType holds for the other three.
    /// </summary>
    [PropertyOrder(301)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.ALTITUDE, Category = WireCommonLocalizationDictionary.TraceCutSettings)]
    public AltitudeType AltitudeType
    {
        get => _altitudeType;
        set
        {
            // The setter does not compare the new value with the old one. Assigning
            // LEVELS_CLEARANCE when it is already LEVELS_CLEARANCE still sets Modify to true
            // inside a session.
            _altitudeType = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(302)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.VERTICAL_SIZE, Category = WireCommonLocalizationDictionary.TraceCutSettings)]
    public VertucalSizeType VertucalSizeType
    {
        get => _vertucalSizeType;
        set
        {
            _vertucalSizeType = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(303)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.HORIZONTAL_SIZE, Category = WireCommonLocalizationDictionary.TraceCutSettings)]
    public HorizontalSizeType HorizontalSizeType
    {
        get => _horizontalSizeType;
        set
        {
            _horizontalSizeType = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    /// <summary>
    /// The constructor turns DrawFootplate on, so a new or copied instance draws the footplate
    /// unless the value is changed.
    /// </summary>
    [PropertyOrder(304)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.DRAW_FOOTPLATE, Category = WireCommonLocalizationDictionary.TraceCutSettings)]
    public bool DrawFootplate
    {
        get => _drawFootplate;
        set
        {
            _drawFootplate = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    #endregion

    #region Настройки позиций сечений

    /// <summary>
    /// The position settings follow the same store-then-flag pattern as the size settings. A change
    /// to any one of them counts as a modification.
    /// </summary>
    [PropertyOrder(401)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.ALTITUDE, Category = WireCommonLocalizationDictionary.TraceCutPositionSettings)]
    public AltitudePositionType AltitudePositionType
    {
        get => _altitudePositionType;
        set
        {
            _altitudePositionType = value;
            if (_inRefresh)
                Modify = true;
        }

    }

    [PropertyOrder(402)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.VERTICAL_SIZE, Category = WireCommonLocalizationDictionary.TraceCutPositionSettings)]
    public VertucalSizePositionType VertucalSizePositionType
    {
        get => _vertucalSizePositionType;
        set
        {
            _vertucalSizePositionType = value;
            if (_inRefresh)
                Modify = true;
        }

    }

    [PropertyOrder(403)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.HORIZONTAL_SIZE, Category = WireCommonLocalizationDictionary.TraceCutPositionSettings)]
    public HorizontalSizePositionType HorizontalSizePositionType
    {
        get => _horizontalSizePositionType;
        set
        {
            // The constructor defaults this to FOOTPLATE_BACK, while the vertical position
            // defaults to NONE.
            _horizontalSizePositionType = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    #endregion

    #region Настройки текста

    /// <summary>
    /// Both text sizes default to 2.5 in the constructor. As with the distances, no bounds are
    /// applied here.
    /// </summary>
    [PropertyOrder(500)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.TitleTextSize, Category = WireCommonLocalizationDictionary.TraceCutTextSettings)]
    public double TitleTextSize
    {
        get => _titleTextSize;
        set
        {
            _titleTextSize = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(501)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.NoteTextSize, Category = WireCommonLocalizationDictionary.TraceCutTextSettings)]
    public double NoteTextSize
    {
        get => _noteTextSize;
        set
        {
            _noteTextSize = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    /// <summary>
    /// Not marked Serialize, unlike the size and distance settings, so this value is not covered by
    /// that attribute.
    /// </summary>
    [PropertyOrder(502)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.TraceCutTitlePattern, EditorType = typeof(SelectObjectEditor<TitlePatternSelector>), Category = WireCommonLocalizationDictionary.TraceCutTextSettings)]
    public string TitlePattern
    {
        // The getter returns the stored string unchanged. A caller that assigns null will
        // therefore read null back.
        get => _titlePattern;
        set
        {
            _titlePattern = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    /// <summary>
    /// NotePattern, like TitlePattern, has no Serialize attribute, but Copy still carries it
    /// across.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(503)]
    [Property(Text = WireCommonLocalizationDictionary.TraceCutNotesPattern, EditorType = typeof(SelectObjectEditor<NotePatternSelector>), Category = WireCommonLocalizationDictionary.TraceCutTextSettings)]
    public string NotePattern
    {
        get => _notePattern;
        set
        {
            _notePattern = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    /// <summary>
    /// The getter always returns the localized standard style name and the setter discards its
    /// input, so the property is effectively constant and read-only.
    /// </summary>
    [UgoProperty(DefValue = WireCommonLocalizationDictionary.STANDART)]
    [PropertyOrder(504)]
    [Property(
        Text = WireCommonLocalizationDictionary.DimensionStyle,
        TypeConverter = typeof(DimensionStyleValuesProvider), Category = WireCommonLocalizationDictionary.TraceCutTextSettings, ReadOnly = true)]
    public string DimensionStyle
    {
        // The name is resolved again on every read, so the returned text follows whatever
        // localization is current at that moment.
        get => WireCommonLocalizationDictionary.STANDART.GetLocalizedString();
        // The empty setter lets Copy and other callers assign the property without an error. It
        // does not raise Modify, even inside a session.
        set { }
    }

    #endregion

    #region Настройки расстояний

    /// <summary>
    /// The distance settings share the same setter pattern. Their constructor defaults are 14 for
    /// the two clearances, 8 for the three chain and altitude cuts, 5 for the title, 20 for the
    /// note distance and 3 between notes.
    /// </summary>
    [PropertyOrder(601)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.VerticalChainVerticalClearance, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double VerticalChainVerticalClearance
    {
        get => _verticalChainVerticalClearance;
        set
        {
            _verticalChainVerticalClearance = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(602)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutVerticalChain, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutVerticalChain
    {
        get => _cutVerticalChain;
        set
        {
            _cutVerticalChain = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(603)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutAltitude, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutAltitude
    {
        get => _cutAltitude;
        set
        {
            // Setting CutAltitude to 8 during a session gives Modify true. Setting it outside a
            // session leaves Modify with the value it already had.
            _cutAltitude = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(604)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.HorizontalChainHorizontalClearance, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double HorizontalChainHorizontalClearance
    {
        get => _horizontalChainHorizontalClearance;
        set
        {
            _horizontalChainHorizontalClearance = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(605)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutHorizontalChain, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutHorizontalChain
    {
        get => _cutHorizontalChain;
        set
        {
            _cutHorizontalChain = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(606)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutTitle, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutTitle
    {
        get => _cutTitle;
        set
        {
            _cutTitle = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(607)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutNoteDistance, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutNoteDistance
    {
        get => _cutNoteDistance;
        set
        {
            _cutNoteDistance = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    [PropertyOrder(608)]
    [Serialize]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CutBetweenNotes, Category = WireCommonLocalizationDictionary.TraceCutDistansesSettings)]
    public double CutBetweenNotes
    {
        get => _cutBetweenNotes;
        set
        {
            _cutBetweenNotes = value;
            if (_inRefresh)
                Modify = true;
        }
    }

    #endregion

    /// <summary>
    /// SubProperty is a plain auto-property, so changing it never raises Modify and has no effect
    /// on the other settings.
    /// </summary>
    [UgoProperty]
    public bool SubProperty { get; set; }

    /// <summary>
    /// Holds true only if a property changed during the current edit session. BeginEdit resets it,
    /// and EndEdit leaves it as it is so the caller can read it afterwards.
    /// </summary>
    public bool Modify { get; set; }

    /// <summary>
    /// Only BeginEdit and EndEdit write this flag. Refresh and the constructor leave it false.
    /// </summary>
    private bool _inRefresh;

    /// <summary>
    /// BeginEdit clears Modify before tracking starts. Calling it a second time in the same session
    /// also discards any changes already recorded.
    /// </summary>
    public void BeginEdit()
    {
        // The flag is set before Modify is cleared, but no setter runs between the two lines, so
        // swapping them would give the same result.
        _inRefresh = true;
        Modify = false;
    }
    /// <summary>
    /// No nesting count is kept. One EndEdit closes the session even after two BeginEdit calls, and
    /// any later setter no longer raises Modify.
    /// </summary>
    public void EndEdit()
    {
        _inRefresh = false;
    }

    /// <summary>
    /// Refresh is empty, so calling it changes no setting and leaves both the session flag and
    /// Modify untouched.
    /// </summary>
    public void Refresh()
    {
    }

    /// <summary>
    /// This relies on ToString, which is not overridden here, so it yields the type name.
    /// </summary>
    public string SettingName => ToString();
}
