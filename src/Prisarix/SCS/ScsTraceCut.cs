/*
 * Represents a trace cut section drawing object whose graphics are rebuilt by a cut draw service.
 * Edits follow the order BeginEdit, property changes, EndEdit, then Refresh. BeginEdit clears the
 * change flag and starts editing on the cut options, setters mark changes only while editing, and
 * Refresh asks the draw service to regenerate this object when this object or its options report a
 * change. The cut options are copied lazily from the setting service's TraceCutOptions, so each
 * cut works on its own copy. The traced object is reached through TraceRef.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.Common.Guard;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    [UgoType(2092, Text = WireCommonLocalizationDictionary.MessageTraceCutSection, Version = Version, IsVisibleInUgoEditor = false)]
    [NoteTable(Text = WireCommonLocalizationDictionary.NoteTableTraceCut)]
    [PropertyGridMenuProvider(typeof(ScsTraceCutMenu))]
    public sealed class ScsTraceCut : AcadComplex, IRefreshableObject, IScsTraceCut
    {
        public const WireCommonLocalizationDictionary DimStyleName = WireCommonLocalizationDictionary.CutSecDimStyleName;

        public const string DimStylrDbFileName = "cutsecdimstyle.dwg";

        public const int Version = 9;

        private bool _drawPlainNotes = true;
        private ScsTraceCutOptions _cutOptions;
        /// <summary>
        /// True only between BeginEdit and EndEdit; setters read it to decide whether to set
        /// _modify.
        /// </summary>
        private bool _inRefresh;
        /// <summary>
        /// Set by changes made during an edit session and cleared only by BeginEdit, so a Refresh
        /// after EndEdit still sees it.
        /// </summary>
        private bool _modify;
        private double _scale = 10.0;
        private readonly IScsCutDrawService _scsCutDrawService;
        private readonly IScsTraceCutSettingService _scsTraceCutSettingService;

        /// <summary>
        /// Both services are resolved from CwPlatform here, so the platform must already provide
        /// them when a cut is created.
        /// </summary>
        public ScsTraceCut(IAcadNet net) : base(net)
        {
            TraceRef = new AcadObjectRef(this);
            TitleName = WireCommonLocalizationDictionary.MessageDrawingsTraceBreakdown.GetLocalizedString();

            _scsCutDrawService = CwPlatform.Resolve<IScsCutDrawService>();
            _scsTraceCutSettingService = CwPlatform.Resolve<IScsTraceCutSettingService>();
        }

        [UgoProperty(DefValue = true)]
        [PropertyOrder(5)]
        [Property(Text = WireCommonLocalizationDictionary.AutoUpdate, Category = WireCommonLocalizationDictionary.PropertyNameGeneral)]
        public bool AutoUpdate { get; set; } = true;

        [PropertyOrder(1)]
        [Property(Text = WireCommonLocalizationDictionary.PropertyLabel, Category = WireCommonLocalizationDictionary.PropertyNameGeneral,
                      ReadOnly = true)]
        public string Label => Number + "-" + Number;

        [UgoProperty]
        [NoteField(Text = WireCommonLocalizationDictionary.LabelPropNumber)]
        public int Number { get; set; }

        [PropertyOrder(2)]
        [Property(Text = WireCommonLocalizationDictionary.LabelPropNumber, Category = WireCommonLocalizationDictionary.PropertyNameGeneral,
                      ReadOnly = true)]
        public int NumberPrp
        {
            get { return Number; }
            // Also rebuilds TitleName from the localized trace title format with the new Label.
            set
            {
                Number = value;
                TitleName = string.Format(WireCommonLocalizationDictionary.TitleTextTrace.GetLocalizedString(), Label);
            }
        }

        [PropertyOrder(3)]
        [Property(Text                             = WireCommonLocalizationDictionary.LabelBase, Category = WireCommonLocalizationDictionary.PropertyNameNote,
                      ReadOnly                         = true)]
        [NoteField(Text = WireCommonLocalizationDictionary.PropertyNameTraceBreakdown)]
        public string TraceName => Trace == null ? string.Empty : Trace.TraceName;

        [PropertyOrder(6)]
        [Property(Text = WireCommonLocalizationDictionary.LabelDrawSimpleNotes, Category = WireCommonLocalizationDictionary.PropertyNameNote)]
        [UgoProperty]
        public bool DrawPlainNotes
        {
            get { return _drawPlainNotes; }
            // The value is always stored, but it counts as a change only inside an edit session.
            set
            {
                _drawPlainNotes = value;
                if (_inRefresh) _modify = true;
            }
        }

        [UgoProperty(DefValue = false)] public bool ReverseDirection { get; set; }

        [UgoProperty(PrpType = PropertyType.IgnoreProperty)]
        public AcadObjectRef TraceRef { get; set; }

        [UgoProperty(DefValue = 10.0)]
        [PropertyOrder(4)]
        [Property(Text                             = WireCommonLocalizationDictionary.MessageScale, Category = WireCommonLocalizationDictionary.PropertyNameGeneral,
                      ReadOnly                         = true)]
        [NoteField(Text = WireCommonLocalizationDictionary.LabelScale)]
        public double Scale
        {
            get { return _scale; }
            set
            {
                // Values of 1 or less are silently ignored, e.g. setting 0.5 leaves the default
                // 10.0 in place.
                if (value <= 1) return;
                _scale = value;
            }
        }

        [UgoProperty(DefValue = LevelBaseType.FloorLevel)]
        [PropertyOrder(6)]
        [Property(Text = WireCommonLocalizationDictionary.LevelBase, Category = WireCommonLocalizationDictionary.PropertyNameGeneral)]
        public LevelBaseType BaseLevel { get; set; }

        public ScsTrace Trace
        {
            // Null when the reference is unresolved or points at something other than an ScsTrace.
            get { return TraceRef.RefObject as ScsTrace; }
        }

        public override Enum Image => ObjectLib.WireCommon.Db.Images.Tray_cut_section;

        [SubProperty]
        [UgoProperty]
        public ScsTraceCutOptions CutOptions
        {
            get
            {
                // First access copies the setting service's current TraceCutOptions and marks the
                // copy as a sub-property, so this cut works on its own instance rather than the
                // shared one.
                if (_cutOptions == null)
                {
                    _cutOptions = _scsTraceCutSettingService.TraceCutOptions.Copy();
                    _cutOptions.SubProperty = true;
                }

                return _cutOptions;
            }
            set { _cutOptions = value; }
        }

        public void BeginEdit()
        {
            _inRefresh = true;
            _modify = false;
            // Also starts editing on the options object; Refresh later reads its Modify flag.
            CutOptions.BeginEdit();
        }

        public void EndEdit()
        {
            // Leaves _modify as it is, so the following Refresh can act on it.
            _inRefresh = false;
            CutOptions.EndEdit();
        }

        public void Refresh()
        {
            // Regenerates only if a tracked property or the options changed; otherwise Refresh
            // does nothing.
            if (_modify || CutOptions.Modify)
            {
                _scsCutDrawService.Generate(this);
            }
        }
    }
}
