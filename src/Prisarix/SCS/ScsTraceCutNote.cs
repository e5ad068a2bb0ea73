/*
 * Defines the trace cut note, a complex drawing object that shows its Number as text and points to
 * an ScsTrace, plus a component that puts new notes on a default layer. Notes are edited in the
 * same order as cuts: BeginEdit, setters, EndEdit, then Refresh. Changing Number or Scale during
 * an edit marks the note modified, and Refresh then writes the number into its text child elements
 * and saves them. Changing Number also retitles content nodes in memory at once. Flipping
 * ReverseDirectionPrp rotates the note and signals a property grid image change; that image comes
 * from the trace and from the cut service's reversed check.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.Common.Guard;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS
{
    [Component]
    internal sealed class ScsTraceCutNoteDefaultLayerSetter : IDefaultDataSetterT<ScsTraceCutNote>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsTraceCutNoteDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsTraceCutNote objToSetup)
        {
            // Assigns the layer named "AcadAttributeNote" through the injected default layer
            // setter.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "AcadAttributeNote");
        }
    }

    [UgoType(2091, Text = WireCommonLocalizationDictionary.MessagTraceCut, Version = Version, IsVisibleInUgoEditor = false)]
    public sealed class ScsTraceCutNote : AcadComplex, IScsTraceCutNote, IPropertyGridImageProvider, IRefreshableObject,
                                          IComparable<ScsTraceCutNote>
    {
        public const int Version = 6;

        [NotNull] private readonly IScsTraceCutService _scsTraceCutService;
        private bool _inRefresh;
        private bool _modify;

        private double _scale = 10.0;

        public ScsTraceCutNote([NotNull] IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IScsTraceCutService>())
        {
        }

        public ScsTraceCutNote(IAcadNet net, IScsTraceCutService traceService) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(traceService, nameof(traceService));

            TraceRef = new AcadObjectRef(this);
            TitleName = WireCommonLocalizationDictionary.MessageDrawingsTraceBreakdown.GetLocalizedString();
            _scsTraceCutService = traceService;
        }

        public void RegenTextGraphics()
        {
            // Walks this complex's child object ids; each one gets a GlobalId built from its
            // handle and this note's paper id.
            foreach (var id in GetComplexObjList())
            {
                GlobalId globalId;
                globalId.handle = Net.ObjectDataAccess.GetHandleByObjectId(id);
                globalId.paperId = AcId.paperId;
                // Only children that the object data access reports as wise objects are opened,
                // and of those only text elements are changed.
                if (Net.ObjectDataAccess.IsWiseObject(globalId))
                {
                    var txtObj = Net.OpenObject(globalId) as AcadTextElement;
                    if (txtObj != null)
                    {
                        // Writes the number as text with scale factor 1 and saves each text
                        // element at once.
                        txtObj.Text = Number.ToString();
                        txtObj.ScaleFactor = 1;
                        txtObj.Save();
                    }
                }
            }
        }

        public void RegenTextGraphicsNotSave()
        {
            // Only sets each content node's TitleName and saves nothing; saved text elements
            // change only in RegenTextGraphics.
            foreach (var node in ContentList)
                node.TitleName = Number.ToString();
        }

        #region Number
        [PropertyOrder(1), Property(Text = WireCommonLocalizationDictionary.PropertyLabel,
            Category = WireCommonLocalizationDictionary.PropertyNameTraceCut, ReadOnly = true)]
        public string Label => Number + "-" + Number;

        [UgoProperty]
        public int Number { get; set; }

        [PropertyOrder(2),Property(Text = WireCommonLocalizationDictionary.LabelPropNumber,
            Category = WireCommonLocalizationDictionary.PropertyNameTraceCut)]
        public int NumberPrp
        {
            get { return Number; }
            set
            {
                Number = value;
                TitleName = string.Format(WireCommonLocalizationDictionary.TitleTextTrace.GetLocalizedString(), Label);
                // Child titles update immediately, while saved text waits for Refresh when the
                // change falls inside an edit session.
                RegenTextGraphicsNotSave();
                if (_inRefresh) _modify = true;
            }
        }
        #endregion

        [PropertyOrder(3),Property(Text = WireCommonLocalizationDictionary.LabelBase, Category = WireCommonLocalizationDictionary.PropertyNameTraceCut,
            ReadOnly = true)]
        public string TraceName => Trace == null ? string.Empty : Trace.TraceName;

        [UgoProperty(DefValue = 10.0)]
        [PropertyOrder(4), Property(Text = WireCommonLocalizationDictionary.MessageScale,
            Category = WireCommonLocalizationDictionary.PropertyNameTraceCut)]
        public double Scale
        {
            get { return _scale; }
            set
            {
                // Values of 1 or less are dropped without marking a change, e.g. 1.0 keeps the
                // current scale.
                if (value <= 1) return;
                _scale = value;
                if (_inRefresh) _modify = true;
            }
        }

        protected override string GetTooltipString()
        {
            return WireCommonLocalizationDictionary.MessagTraceCut.GetLocalizedString();
        }

        [UgoProperty(DefValue = false)] public bool ReverseDirection { get; set; }

        [PropertyOrder(4)]
        public bool ReverseDirectionPrp
        {
            get { return ReverseDirection; }
            set
            {
                // Returning early on an unchanged value keeps a repeated assignment from rotating
                // the note a second time.
                if(ReverseDirection == value) return;
                ReverseDirection = value;
                // The angle from the X axis to (-1, 0, 0) about Z is a half turn, so each flip
                // turns the note 180 degrees.
                Rotate(Point3d.AxeX.AngleTo(new Point3d(-1, 0, 0), Point3d.AxeZ), Point3d.AxeZ);
                OnPropertyGridImageChanged();
            }
        }

        [UgoProperty(PrpType = PropertyType.IgnoreProperty)]
        public AcadObjectRef TraceRef { get; set; }

        public ScsTrace Trace => TraceRef.RefObject as ScsTrace;

        /// <summary>
        /// Null when no trace is referenced; otherwise the trace picks the image for the reversed
        /// state reported by the service.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => Trace?.TraceCutImage(_scsTraceCutService.IsReversed(this));

        public override Enum Image => ObjectLib.WireCommon.Db.Images.Tray_cut_section;

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        public int CompareTo(ScsTraceCutNote other)
        {
            // Orders notes by Number alone, so equal numbers compare equal; other must not be
            // null.
            return Number.CompareTo(other.Number);
        }

        public void BeginEdit()
        {
            _inRefresh = true;
            _modify = false;
        }

        public void EndEdit()
        {
            _inRefresh = false;
        }

        public void Refresh()
        {
            // Only Number or Scale changes made inside the session set this flag.
            if (_modify)
            {
                RegenTextGraphics();
            }
        }

        public static string BlockFileName { get; set; } = string.Empty;

        public static string BlockName { get; set; } = string.Empty;
    }
}
