/*
 * Collects the input for a lighting calculation over one area: its contour, settings, the
 * lightings found inside it and two result sets, one for normal and one for emergency lighting.
 * The constructor builds both result sets and splits a room contour into rectangles.
 * ObtainLightings then fills the lighting list, refreshes the base point through GetWalls and
 * writes the name and count summaries into each result set. The Emergency flag chooses which
 * result set ActiveData returns, and the dot-field interface reads from that set.
 * GetLightingKiRatio uses the rectangles and reflectance points prepared by CalculateRects, and
 * its results are cached until CalculateRects runs again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE.DotFields;
using Prisarix.CAE.RoomsAndFloors;
using Guard;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    public sealed class LpmInputData : INotifyPropertyChanged, IDotFieldInstallData
    {
        /// <summary>
        /// One static calculator is shared by all instances and serves every eta lookup in
        /// GetLightingKiRatioPrivate.
        /// </summary>
        private static readonly IWsLightEtaCalc PEtaCalc = new LightEtaCalc();
        private readonly ILegendColorService _legendColorService;
        private List<ElLighting> Lightings { get; } = new List<ElLighting>();

        private readonly List<CwRoomRectData> _rectList = new List<CwRoomRectData>();
        /// <summary>
        /// Holds the room's ceiling, wall and surface reflectances. GetLightingKiRatioPrivate
        /// writes a new index into it before each curve lookup.
        /// </summary>
        private readonly WlPoint5D _realPnt = new WlPoint5D();
        /// <summary>
        /// Holds the same index as _realPnt but with all reflectances set to zero, so its eta is
        /// the reference for the ratio.
        /// </summary>
        private readonly WlPoint5D _blackPnt = new WlPoint5D();
        /// <summary>
        /// Ratios are cached per lighting db entry. The first lighting computed for an entry sets
        /// the value for every lighting that shares it, until CalculateRects clears the cache.
        /// </summary>
        private readonly Dictionary<DbElLighting, double> _ltDic = new Dictionary<DbElLighting, double>();
        private bool _emergency;

        public LpmInputData(ILpmAreaCore lpmAreaCore, ILegendColorService legendColorService)
        {
            ThrowIf.Argument.IsNull(lpmAreaCore, nameof(lpmAreaCore));
            ThrowIf.Argument.IsNull(legendColorService, nameof(legendColorService));

            _legendColorService = legendColorService;
            // A contour is required: a missing one throws here, before any result set is built.
            Area = lpmAreaCore.Contour ?? throw new NullReferenceException("Contour");
            LpmArea = lpmAreaCore;
            Settings = new LpmSettings(lpmAreaCore.LpmCalcData);

            ResultData = new LpmResultData(lpmAreaCore, Settings, _legendColorService, false);
            // The trailing flag marks this set as the emergency one. ActiveData switches between
            // the two sets.
            ResultDataEmergency = new LpmResultData(lpmAreaCore, Settings, _legendColorService, true);
            // Rectangles are prepared now so that ratio lookups have room geometry before any
            // caller asks for them.
            CalculateRects();
        }

        #region IDotFieldInstallData

        IAreaContour IDotFieldInstallData.Contour => Area;

        DotFieldSettings IDotFieldInstallData.Settings => ActiveData.DotFieldSettings;

        IReadOnlyList<AmplitudePoint> IDotFieldInstallData.AmplitudePoints => ActiveData.ResultPoints;

        /// <summary>
        /// Obstacle points are kept in the data but are never drawn.
        /// </summary>
        Predicate<AmplitudePoint> IDotFieldInstallData.IsPointValidToDraw => point => !point.IsObstacle;

        IDotFieldColorForAmplitudeProvider IDotFieldInstallData.ColorForAmplitudeProvider => _legendColorService.ActiveScheme;

        string IDotFieldInstallData.GetTooltipForAmplitude(AmplitudePoint amplitudePoint)
        {
            // The amplitude is rounded to a whole value before formatting, so 312.6 is shown as
            // 313.
            return string.Format(
                LocalizationManagerExtension.GetLocalizedString(
                    WireCommonLocalizationDictionary.ИзмеренноеЗначениеToolTip),
                DoubleParser.ToString(Math.Round(amplitudePoint.Amplitude, 0), null));
        }

        DotFieldMode IDotFieldInstallData.Mode => DotFieldMode.Intensity;

        #endregion

        #region Settings

        [SubProperty]
        public LpmSettings Settings { get; }
        #endregion

        #region Save
        public ILpmAreaCore LpmArea { get; }
        public AcadContour Area { get; }
        #endregion Save

        #region Lightings
        /// <summary>
        /// The filter runs on every enumeration against the current Emergency flag, so flipping the
        /// flag changes what this yields without reloading.
        /// </summary>
        public IEnumerable<ElLighting> ActiveLightings => Lightings.Where(l => IsLightingEnable(l, Emergency));
        public IReadOnlyList<ElLighting> AllLightings => Lightings;

        public bool IsActive(ElLighting lighting, bool emergency)
        {
            ThrowIf.Argument.IsNull(lighting, nameof(lighting));
            return IsLightingEnable(lighting, emergency);
        }

        /// <summary>
        /// Off never contributes. In emergency mode every other mode except Normal counts, and in
        /// normal mode every other mode except Emergency counts, so any remaining work mode counts
        /// in both.
        /// </summary>
        private static bool IsLightingEnable(ElLighting lighting, bool emergency)
        {
            if (lighting.WorkMode == ElLtWorkMode.Off)
                return false;

            if (emergency)
                return lighting.WorkMode != ElLtWorkMode.Normal;

            return lighting.WorkMode != ElLtWorkMode.Emergency;
        }
        #endregion

        #region Results

        public LpmResultData ResultData { get; }
        public LpmResultData ResultDataEmergency { get; }

        [Property(Visible = false)]
        public bool Emergency
        {
            get => _emergency;
            // Both events are raised even when the value does not change, so subscribers refresh
            // on every assignment.
            set
            {
                _emergency = value;
                OnActiveDataChanged();
                OnPropertyChanged(nameof(ActiveData));
            }
        }

        [SubProperty]
        public LpmResultData ActiveData => Emergency ? ResultDataEmergency : ResultData;

        public event EventHandler ActiveDataChanged; 

        private void OnActiveDataChanged()
        {
            ActiveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion Results

        #region Public methods

        public void ObtainLightings()
        {
            // SetZCoef runs before the lightings are collected. Its GetWalls call sets the base
            // point that GetLightingPosition subtracts.
            Lightings.Clear();
            SetZCoef();

            Lightings.AddRange(Area.Net.ModelAreaData.GetObjectsInsideArea(Area, typeof(ElLighting), true).OfType<ElLighting>());

            // Each result set gets names and counts filtered by its own mode, whatever the current
            // Emergency flag is.
            ResultData.LightingNames = JoinLightingNames(false);
            ResultData.LightningsCount = Lightings.Count(l => IsLightingEnable(l, false));

            ResultDataEmergency.LightingNames = JoinLightingNames(true);
            ResultDataEmergency.LightningsCount = Lightings.Count(l => IsLightingEnable(l, true));
        }

        private string JoinLightingNames(bool emergency)
        {
            // Lightings without a db entry are skipped and repeated db names appear once. With no
            // match the result is an empty string.
            return string.Join(", ", Lightings.Where(l => IsLightingEnable(l, emergency) && l.Db != null).Select(l => l.Db.DbName).Distinct());
        }

        /// <summary>
        /// Both result sets are written back, not only the active one.
        /// </summary>
        public void SaveResults()
        {
            ResultData.CopyToLpmCalcData();
            ResultDataEmergency.CopyToLpmCalcData();
        }

        /// <summary>
        /// The only effect is that GetWalls refreshes _basePoint. The returned vertices are
        /// discarded.
        /// </summary>
        private void SetZCoef()
        {
            GetWalls();
        }

        /// <summary>
        /// Produces one line per wall vertex, then the lighting count, then one line per lighting
        /// with its label and its position relative to the base point.
        /// </summary>
        public override string ToString()
        {
            var msg = GetWalls().Aggregate(string.Empty,
                (current, vertex) => current +
                                     (string.Format(
                                          LocalizationManagerExtension.GetLocalizedString(
                                              ElectricaCalcLocalizationDictionary.Вершина__0_), vertex.ToString()) + "\n"));

            msg += string.Format(LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.Кол_воСветильников_0_),
                                 Lightings.Count) + "\n";

            return Lightings.Aggregate(msg, (current, elLighting) => current + (string.Format(
                                                                                    LocalizationManagerExtension
                                                                                        .GetLocalizedString(
                                                                                            ElectricaCalcLocalizationDictionary
                                                                                                .Светильник_0__Позиция_1_),
                                                                                    elLighting.Label,
                                                                                    GetLightingPosition(elLighting)) +
                                                                                "\n"));
        }

        /// <summary>
        /// Vertices are shifted by the contour base point and take the area height as Z. For
        /// example, vertex (1000,2000,0) with base (500,500,0) and height 3000 becomes
        /// (500,1500,3000). An empty contour returns the list itself and leaves the base point at
        /// its default.
        /// </summary>
        public IList<Point3d> GetWalls()
        {
            _basePoint = default;
            var vertices = Area.CurvePnts;
            if (vertices.Count == 0)
                return vertices;

            _basePoint = Area.GetBasePoint();
            return vertices.Select(x => x - _basePoint).Select(p => new Point3d(p.X, p.Y, LpmArea.LpmAreaHeightMm)).ToList();
        }
        #endregion

        #region Privat methods

        private Point3d _basePoint;

        /// <summary>
        /// Results are cached by the lighting's db entry, so the first lighting for an entry
        /// computes the value and later calls return it.
        /// </summary>
        public double GetLightingKiRatio(ElLighting lighting)
        {
            ThrowIf.Argument.IsNull(lighting, nameof(lighting));
            if (_ltDic.TryGetValue(lighting.Db, out var ki))
                return ki;

            var result = GetLightingKiRatioPrivate(lighting);
            _ltDic.Add(lighting.Db, result);
            return result;
        }

        /// <summary>
        /// Computes a room index from the rectangle as A·B divided by distance·(A+B) and caps it at
        /// 5. It then divides the curve's eta at the room reflectances by the eta at zero
        /// reflectances. For example, A=6000, B=4000 and distance 2000 give 24e6/(2000·10000)=1.2.
        /// </summary>
        private double GetLightingKiRatioPrivate(ElLighting lighting)
        {
            var rect = GetLightingRect(lighting);
            // No rectangle exists when the contour is not a room, and the ratio is then neutral.
            if (rect == null)
                return 1;

            // The rectangle object lives in _rectList, so this height stays on it, and the
            // distance read next reflects this lighting.
            rect.LightHeight = lighting.MountingHeightMm;
            var tmp = rect.DistanceBetwenWSandLighting;
            if (tmp < 0)
                tmp *= -1;

            // A zero distance keeps the index at its cap of 5 and avoids division by zero.
            var h = 5.0;
            if (tmp > 0)
                h = rect.A * rect.B / (tmp * (rect.A + rect.B));

            if (h > 5)
                h = 5;

            _realPnt.I = h;
            _blackPnt.I = h;

            // Both lookups write to the same _outPnt, so the first eta must be read before the
            // second call overwrites it.
            PEtaCalc.getNearestPoint(lighting.Db.Curve, _realPnt, out _outPnt);
            var tmpEta = _outPnt.Eta;
            PEtaCalc.getNearestPoint(lighting.Db.Curve, _blackPnt, out _outPnt);
            var blackEta = _outPnt.Eta;

            // If either eta is not positive, the ratio falls back to 1.
            if (tmpEta > 0 && blackEta > 0)
                return tmpEta / blackEta;
            return 1;
        }

        /// <summary>
        /// Returns the first rectangle that contains the position. Otherwise it returns the largest
        /// one by A·B, or null when there are no rectangles.
        /// </summary>
        private CwRoomRectData GetLightingRect(IAreaObject lighting)
        {
            var pos = lighting.AreaPosition;
            var result = _rectList.FirstOrDefault(cwRoomRectData => cwRoomRectData.IsPointInside(pos));
            if (result == null && _rectList.Count > 0)
                result = _rectList.GetMax(x => x.A * x.B);

            return result;
        }

        private WlPoint5D _outPnt;

        #endregion

        /// <summary>
        /// The position is relative to the base point left by the last GetWalls call, and Z is
        /// replaced by the mounting height.
        /// </summary>
        public Point3d GetLightingPosition(ElLighting lighting)
        {
            ThrowIf.Argument.IsNull(lighting, nameof(lighting));
            var point = ((IAreaObject)lighting).AreaPosition;
            point -= _basePoint;
            return new Point3d(point.X, point.Y, lighting.MountingHeightMm);
        }

        public void CalculateRects()
        {
            // The cache is cleared together with the rectangles because cached ratios depend on
            // them.
            _ltDic.Clear();
            _rectList.Clear();

            // A contour that is not a room leaves the list empty, so every ratio afterwards is 1.
            if (!(Area is RoomContour roomContour))
                return;

            var scs = (IScsLumRoomData)LpmArea.LpmCalcData;

            _realPnt.Ro1 = scs.RoCeiling;
            _realPnt.Ro2 = scs.RoWalls;
            _realPnt.Ro3 = scs.RoSurface;

            _blackPnt.Ro1 = 0;
            _blackPnt.Ro2 = 0;
            _blackPnt.Ro3 = 0;

            var count = roomContour.CountourRectArray.Count;

            for (var c = 0; c < count; c++)
            {
                var cwRoomRectData = new CwRoomRectData();

                var r = roomContour.GetContourRect(c);
                // A is the side between vertices 1 and 2, and B is the side between vertices 0 and
                // 1.
                cwRoomRectData.A = (r.Vertecies[2] - r.Vertecies[1]).Length();
                cwRoomRectData.B = (r.Vertecies[1] - r.Vertecies[0]).Length();
                cwRoomRectData.Vertecies = r.Vertecies;
                cwRoomRectData.WorkSurfHeight = LpmArea.WorkSurfaceHeightMm;
                cwRoomRectData.Height = roomContour.RoomHeightMm;
                cwRoomRectData.StepOfCeilingTiles = scs.StepOfCeilingTiles;
                _rectList.Add(cwRoomRectData);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
