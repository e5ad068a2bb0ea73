/*
 * A lighting area contour that owns an ScsLumRoomData block of calculation settings and exposes
 * its area name, heights and icons to the tree, the tooltip and the property grid. Heights are
 * kept in millimetres inside LumRoomData, and the contour reads and writes them through it. The
 * static members build a point-method calculation button and run that calculation through a
 * service shared by all instances. After the calculation they raise TreeImages changes so that
 * calculated contours pick up their icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [UgoType(2097, Text = WireCommonLocalizationDictionary.LightingAreaContour, Version = 9, IsVisibleInUgoEditor = false)]
    [CategoryOrders(PlatformLocalizationDictionary.Common, 1,
                    WireCommonLocalizationDictionary.Lighting, 2,
                    CadToolwareLocalizationDictionary.Geometry, 3,
                    CadToolwareLocalizationDictionary.Inscription, 4)]
    public sealed class LightingAreaContour : AcadContour, IObjectContainerContour, ILightingAreaContour, ILpmArea
    {
        /// <summary>
        /// Mirrors the Version value given in the UgoType attribute on this class.
        /// </summary>
        public const int Version = 9;

        /// <summary>
        ///     Builds the "Calc point method" (Расчет точечным методом) button for the
        ///     property grid's selection toolbar.
        /// </summary>
        internal static PropertyGridButtonCommandItem BuildPmCalcButton(
            IReadOnlyList<IAcadContour> contours, bool isEnabled, ICaeApplication caeApplication)
        {
            var button = new PropertyGridButtonCommandItem
            {
                AutomationId = "_calcPointMethodButton",
                IsEnabled = isEnabled,
                Image = ESN.Db.Images.AfrescoCalc,
                Text = WireCommonLocalizationDictionary.MenuCalcPointMethod.GetLocalizedString(),
                ToolTip = WireCommonLocalizationDictionary.MenuCalcPointMethod.GetLocalizedString(),
            };

            // The handler captures this exact contour list and application, so a click calculates
            // the selection as it was when the button was built.
            button.Click += (_, _) => RunPmCalc(contours, caeApplication);

            return button;
        }

        /// <summary>
        ///     Runs the point-method calculation on the given contours through
        ///     <see cref="PmCalcLightService"/>.
        /// </summary>
        internal static void RunPmCalc(IReadOnlyList<IAcadContour> contours, ICaeApplication caeApplication)
        {
            // Nothing is calculated when no project is open, when PmCalcLightService has not been
            // assigned, or when the list is empty.
            if (caeApplication.CurProject is null)
            {
                return;
            }

            var service = PmCalcLightService;
            if (service is null || contours.Count == 0)
            {
                return;
            }

            // One contour goes to CalcLight; two or more go to CalcLightMulti together, passed
            // through ToReadOnly.
            if (contours.Count == 1)
            {
                service.CalcLight(contours[0]);
            }
            else
            {
                service.CalcLightMulti(contours.ToReadOnly());
            }

            // TreeImages depends on the calc-complete flags in LumRoomData, so each contour raises
            // a change for it after the calculation to let the tree refresh its icons.
            foreach (IAcadContour contour in contours)
            {
                contour.NotifyPropertyChanged(nameof(TreeImages));
            }
        }

        /// <summary>
        /// Static and shared by every instance; while it is null RunPmCalc returns without doing
        /// anything.
        /// </summary>
        public static ILightCalcService PmCalcLightService { get; set; }

        private string _areaName = "-";

        private ScsLumRoomData _lumRoomData = new();

        [UgoProperty]
        [RoomExplField(Text = WireCommonLocalizationDictionary.PropertiesOfCalculation)]
        [PropertyTabs(TabName = WireCommonLocalizationDictionary.CalculationPropertiesTab, Application = new[] { ApplicationTypeEnum.Electrica })]
        public ScsLumRoomData LumRoomData
        {
            // Each read points the data block's LpmData back at this contour, so a block assigned
            // through the setter or restored by deserialization gets its owner on first access.
            get
            {
                _lumRoomData.LpmData = this;
                return _lumRoomData;
            }

            set => _lumRoomData = value;
        }

        /// <summary>
        /// Goes through the LumRoomData getter so the back-reference is set before the calculation
        /// data is used.
        /// </summary>
        ILpmCalcData ILpmAreaCore.LpmCalcData => LumRoomData;

        public LightingAreaContour(IAcadNet net) : base(net)
        {
        }

        #region _Properties


        public AcadContour Contour => this;

        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.AreaName, Category = PlatformLocalizationDictionary.Common)]
        [NoteField(Text = CadToolwareLocalizationDictionary.Note)]
        public string AreaName
        {
            get => _areaName;
            set
            {
                _areaName = value;
                // During serialization only the field is stored. Otherwise AreaName and the names
                // shown from it are announced, since ContourName and TitleName return AreaName
                // directly.
                if (!SerializationInProgress)
                {
                    InvokePropertyChanged(new PropertyChangedEventArgs(nameof(AreaName)));
                    InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ContourName)));
                    InvokePropertyChanged(new PropertyChangedEventArgs(nameof(TreeText)));
                    InvokePropertyChanged(new PropertyChangedEventArgs(nameof(TitleName)));
                }
            }
        }

        /// <summary>
        /// The localized Area format string receives AreaName as its argument.
        /// </summary>
        public string LpmAreaDescription => string.Format(WireCommonLocalizationDictionary.Area.GetLocalizedString(), AreaName);

        [Obsolete]
        public double LpmAreaHeight => LpmAreaHeightMm / 1000.0;

        /// <summary>
        /// One millimetre above the work surface: a work surface of 800 mm gives 801 mm, and the
        /// obsolete LpmAreaHeight returns 0.801.
        /// </summary>
        public double LpmAreaHeightMm => WorkSurfaceHeightMm + 1;

        [Obsolete]
        public double WorkSurfaceHeight
        {
            get => WorkSurfaceHeightMm / 1000.0;
            // Takes metres and stores millimetres, so setting 0.85 stores 850.
            set => WorkSurfaceHeightMm = value * 1000.0;
        }

        public double WorkSurfaceHeightMm
        {
            // Stored in LumRoomData, so assigning a new LumRoomData also replaces this height.
            get => LumRoomData.WorkSurfaceHeightMm;
            set => LumRoomData.WorkSurfaceHeightMm = value;
        }

        [PropertyOrder(101)]
        [Property(Text = CaeProjectLocalizationDictionary.LightingIluminance, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
        public double LightingAreaSquare
        {
            get
            {
                const double mmToMetr = 1000.0;

                // Area is in square millimetres; dividing by 1,000,000 gives square metres rounded
                // to two decimals, so 12,345,678 mm² shows as 12.35.
                return Math.Round(Area / (mmToMetr * mmToMetr), 2);
            }
        }
        #endregion

        #region Функции

        /// <summary>
        /// Arguments in order: the area name, the area in square metres formatted invariantly, and
        /// the work surface height in millimetres.
        /// </summary>
        protected override string GetTooltipString() => string.Format(WireCommonLocalizationDictionary.TooltipLightingContour.GetLocalizedString(), AreaName, LightingAreaSquare.ToInvariantString(), WorkSurfaceHeightMm);


        public override int CompareTo(object obj) => ContourComparer.Comparison(this, obj);

        #endregion


        #region _ITreeItemContainer - Методы

        public override Enum Image => WireCommon.Db.Images.Area;


        public override string TitleName => AreaName;

        public string ContourName => AreaName;

        public string Number => AreaName;

        public string Description => AreaName;

        /// <summary>
        /// Uses the luminaire mounting height from LumRoomData, not the work surface height.
        /// </summary>
        public double Height => LumRoomData.LightingMountHeightMm;

        public IEnumerable<Enum> TreeImages
        {
            get
            {
                // Holds one or two icons: the calculation icon comes first when either the Ki or
                // the point-method calculation is complete, and the materials icon is added in
                // every case.
                List<Enum> images = new List<Enum>();

                if (LumRoomData.KiCalcComplete || LumRoomData.PmCalcComplete)
                {
                    images.Add(CalcMethodImage);
                }

                images.Add(WireCommon.Db.Images.IconMaterials);

                return images;
            }
        }

        public Enum LightImage => CalcMethodImage;

        public Enum CalcMethodImage => ESN.Db.Images.AfrescoCalc;

        #endregion

        #region ITreeItemContainer Members

        #region _IPropertyChanged - методы

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event with this contour as sender; with no subscribers the call does nothing.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);

        #endregion

        #endregion

        #region _IContourOwner - методы

        public GlobalId ContourAcId => AcId;

        #endregion

        /// <summary>
        /// Overridden only to attach the grid attributes that place the text under the Inscription
        /// category; get and set pass straight to the base.
        /// </summary>
        [PropertyOrder(401)]
        [Property(Text = PlatformLocalizationDictionary.Text, Category = CadToolwareLocalizationDictionary.Inscription, Visible = true)]
        public override string CircleText
        {
            get => base.CircleText;
            set => base.CircleText = value;
        }
    }
}
