/*
 * Models a trace laid either horizontally or on a slope between a start height and an end height.
 * From those two heights and the trace length it derives the slope angle, the conditional slope
 * ratio, the slope direction and the calculated-length ratio, which feed the property grid and the
 * notes. Outside serialization, changing the mode or a height keeps the end height equal to the
 * start height in horizontal mode, pushes the heights into the 3D geometry and asks each contained
 * thread to refresh its tree text. During serialization the setters only store raw values, so
 * restoring a saved trace touches neither geometry nor threads. Heights are stored unrounded but
 * read back rounded, so every derived value works on whole-number heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.Acad.StructureCompose;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Studio.DocCore;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Reflection;
using Prisarix.Extensions;
using Prisarix.Acad.Properties;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.SlopeTraceKit
{
    /// <summary>
    /// Трасса с уклоном
    /// </summary>
    /// <typeparam name="T">Потоки, на основе которых трасса строится</typeparam>
    public class SlopedTrace<T> : AcadTrace, ISlopeTrace
        where T : TraceThread
    {
        #region Конструктор
        /// <summary>
        /// Создает трассу с уклоном
        /// </summary>
        /// <param name="net">Сеть, в которой создается трасса</param>
        public SlopedTrace(IAcadNet net) : base(net)
        {
        }
        #endregion
        #region Версия
        /// <summary>
        /// Версия трассы
        /// </summary>
        public const Int32 Version = 6;
        #endregion
        #region Свойства
        #region Способ прокладки трассы(Горизонтально или уклон)
        /// <summary>
        /// Способ прокладки трассы(Горизонтально или уклон)
        /// </summary>
        [PropertyOrder(2)]
        [Property(Text = CadToolwareLocalizationDictionary.Способпрокладки_Горизонтально_Уклон,
                    Category = PlatformLocalizationDictionary.Геометрия_02)]
        [UgoProperty]
        public SlopeOrHorizontal SlopeOrHorizontal
        {
            get { return _slopeOrHorizontal; }
            set
            {
                _slopeOrHorizontal = value;
                if(!SerializationInProgress)
                {
                    // Switching to Horizontal goes through the LastPointHeight setter, which also
                    // updates the 3D end height and the thread text.
                    if (value == SlopeOrHorizontal.Horizontal)
                        LastPointHeight = FirstPointHeight;

                    // Threads are refreshed for either mode so that their tree text reflects the
                    // change.
                    UpdateThreadsText();
                }
            }
        }
        private SlopeOrHorizontal _slopeOrHorizontal = SlopeOrHorizontal.Horizontal;
        #endregion
        #region Высота начальной точки
        /// <summary>
        /// Высота начальной точки
        /// </summary>
        [PropertyOrder(3)]
        [Property(Text = CadToolwareLocalizationDictionary.ВысотаНачальнойТочки_Мм,
                    Category = PlatformLocalizationDictionary.Геометрия_02)]
        [DynamicPropertyText(typeof(TraceFirstPointHeightText))]
        [UgoProperty]
        public double FirstPointHeight
        {
            // The value is read back rounded to a whole number, while the field keeps the exact
            // value. Math.Round uses banker's rounding, so 2.5 reads as 2.
            get { return Math.Round(_firstPointHeight); }
            set
            {
                _firstPointHeight = value;

                if (!SerializationInProgress)
                {
                    // In horizontal mode the end height follows the start height. It is written
                    // straight to the field, so the 3D end height is applied by the explicit
                    // SetLastHeight3D call below rather than by the LastPointHeight setter.
                    if (SlopeOrHorizontal == SlopeOrHorizontal.Horizontal)
                        _lastPointHeight = value;

                    SetFirstHeight3D(value);
                    // The end height is reapplied in both modes, using whatever value the field
                    // now holds.
                    SetLastHeight3D(_lastPointHeight);
                    UpdateThreadsText();
                }
            }
        }
        private Double _firstPointHeight;
        #endregion
        #region Высота конечной точки
        /// <summary>
        /// Высота конечной точки
        /// </summary>
        [PropertyOrder(4)]
        [Property(Text = CadToolwareLocalizationDictionary.ВысотаКонечнойТочки_Мм,
                    Category = PlatformLocalizationDictionary.Геометрия_02)]
        [DynamicPropertyFilter(typeof(SlopeOrHorizontalIsSlope))]
        [UgoProperty]
        public double LastPointHeight
        {
            get { return Math.Round(_lastPointHeight); }
            set
            {
                // This setter does not consult the mode. The grid shows the property only in Slope
                // mode, through the SlopeOrHorizontalIsSlope filter.
                _lastPointHeight = value;

                if (!SerializationInProgress)
                {
                    SetLastHeight3D(_lastPointHeight);
                    UpdateThreadsText();
                }
            }
        }
        private Double _lastPointHeight;            
        #endregion
        #region Уклон трассы в градусах.
        /// <summary>
        /// Уклон трассы в градусах.
        /// </summary>
        public double SlopeDegree
        {
            // Gives the signed angle rounded to two decimal places. For example, heights 0 and
            // 1000 over a length of 1000 give atan(1), which is 45.
            get { return Math.Round(GetSlopeFromEndPoints(), 2); }
        }
        #endregion
        #region Уклон в градусах
        /// <summary>
        /// Уклон в градусах
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.УклонВГрадусах)]
        public double NoteSlopeDegree
        {
            // Gives the magnitude rounded to a whole degree. NoteSlopeOrientation reports the
            // direction separately.
            get { return Math.Round(Math.Abs(SlopeDegree)); }
        }
        #endregion
        #region Условный уклон
        /// <summary>
        /// Условный уклон
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.УсловныйУклон)]
        public double SlopeRate
        {
            // Gives the height difference over the trace length, signed and rounded to three
            // decimal places. For example, a rise of 50 over a length of 1000 gives 0.05, and a
            // fall gives -0.05.
            get { return Math.Round((LastPointHeight - FirstPointHeight) / Length, 3); }
        }
        #endregion
        #region Уклон
        /// <summary>
        /// Уклон
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.Уклон)]
        public string NoteSlope
        {
            // Only the magnitude is formatted; the sign is left to NoteSlopeOrientation.
            get { return DoubleParser.ToString(Math.Abs(SlopeRate), null); }
        }

        /// <summary>
        /// Направление уклона
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.НаправлениеУклона)]
        public LeftModeType NoteSlopeOrientation
        {
            get
            {
                // Equal heights count as Up, because only a strictly higher start height gives
                // Down.
                return FirstPointHeight > LastPointHeight ? 
                    LeftModeType.Down 
                    : LeftModeType.Up;
            }
        }
        #endregion
        #region Расчетная длина трассы
        /// <summary>
        /// Расчетная длина трассы
        /// </summary>
        public override double SlopeLengthRatio
        {
            get
            {
                // A zero length or a zero height difference returns 1, meaning the calculated
                // length equals the plan length. The length check also prevents a division by zero
                // below.
                if (Length.EqualsWithEpsilon(0))
                    return 1;

                var height = LastPointHeight - FirstPointHeight;

                if (height.EqualsWithEpsilon(0))
                    return 1;

                // The ratio is sloped length over plan length. For example, a length of 3000 with
                // a rise of 4000 gives a hypotenuse of 5000 and a ratio of 5000/3000, about 1.667.
                var hypotenuse = Math.Sqrt(Length * Length + height * height);
                return hypotenuse / Length;
            }
        }
        #endregion
        #region Угол/уклон трассы (отображение в SDS)
        /// <summary>
        /// Угол/уклон трассы (отображение в SDS)
        /// </summary>
        [PropertyOrder(5)]
        [Property(Text = CadToolwareLocalizationDictionary.Уклон, 
                    Category = PlatformLocalizationDictionary.Геометрия_02, 
                    Description = CadToolwareLocalizationDictionary.УклонВГрадусах_долях)]
        [DynamicPropertyFilter(typeof(SlopeOrHorizontalIsSlope))]
        public string Slope
        {
            // Shows the angle in degrees followed by the conditional ratio in parentheses, both
            // formatted with the invariant culture.
            get { return String.Concat(SlopeDegree.ToInvariantString(), " (", SlopeRate.ToInvariantString(), ")"); }
        }

        #endregion
        #region Исключенные потоки

        private Double GetSlopeFromEndPoints()
        {
            // Equal heights (within epsilon) are checked before the length, so a zero-length
            // horizontal trace gives 0 rather than ±90.
            if (LastPointHeight.EqualsWithEpsilon(FirstPointHeight))
                return 0;

            // A zero-length trace with differing heights is treated as vertical: +90 when the end
            // is higher, -90 when it is lower.
            if (Length.EqualsWithEpsilon(0))
                return LastPointHeight > FirstPointHeight ? 90 : -90;

            // Math.Atan returns radians, which are converted to degrees here. The result stays
            // signed, so a descending trace gives a negative angle.
            return Math.Atan((LastPointHeight - FirstPointHeight) / Length) / Math.PI * 180;
        }

        /// <summary>
        /// Обновляет текст потоков трассы 
        /// </summary>
        protected void UpdateThreadsText()
        {
            // Threads rebuilds its list from ContentList on every read, so this reaches the
            // threads that are present at the time of the call.
            Threads.ForEach(th => th.TreeTextChanged());
        }
        #endregion
        #region Потоки трассы
        /// <summary>
        /// Потоки трассы
        /// </summary>
        public List<T> Threads
        {
            // Each read returns a new list filtered to T, so adding to or removing from it does
            // not change the trace's content.
            get { return ContentList.OfType<T>().ToList(); }
        }
        #endregion
        #region Высота в определенной точке (по координатам)
        /// <summary>
        /// Высота в точке
        /// </summary>
        /// <param name="point">Координата</param>
        /// <returns>Высота в заданной точке, если точки нет на трассе, то 0</returns>
        public double GetHeightByPosition(Point3d point)
        {
            int cpInd = GetCpIndexByPosition(point);
            return GetHeightByCpIndex(cpInd);
        }
        #endregion
        #region Высота в определенной точке (по индексу)
        /// <summary>
        /// Высота в точке
        /// </summary>
        /// <param name="cpInd">Индекс точки</param>
        /// <returns></returns>
        public double GetHeightByCpIndex(int cpInd)
        {
            switch (cpInd)
            {
                // Index -1 is treated the same as index 0 and returns the start height.
                case -1:
                case 0:
                    return FirstPointHeight;
                case 1:
                    return LastPointHeight;
                default:
                    // Any index other than -1, 0 and 1 is interpolated along the parent trace.
                    return GetTraceHeight(cpInd);
            }
        }

        private double GetTraceHeight(int cpInd)
        {
            var t = ParentObject as AcadTrace;

            // Without an AcadTrace parent there is no length to interpolate along, so 0 is
            // returned.
            if(t == null)
                return 0;

            // Scales the height difference by the ratio GetSegmentLength(0, cpInd) /
            // GetSegmentLength(0, 1) and adds the start height. For example, a ratio of 0.25 with
            // heights 0 and 100 gives 25.
            return (LastPointHeight - FirstPointHeight) * t.GetSegmentLength(0, cpInd) / t.GetSegmentLength(0, 1)
                + FirstPointHeight;
        }
        #endregion
        #endregion
        #region Методы
        #region Методы (статические и расширения)
        /// <summary>
        /// Сравнивает две трассы на совпадение уклонов.
        /// </summary>
        /// <param name="first">Трасса.</param>
        /// <param name="second">Трасса, с которой сравнивается.</param>
        /// <returns></returns>
        protected static Boolean CompareSlopes(ISlopeTrace first, ISlopeTrace second)
        {
            Guard.ThrowIf.Argument.IsNull(second, "second");
            Guard.ThrowIf.Argument.IsNull(first, "first");

            // Both traces must also be IAcadTrace, or the cast throws InvalidCastException.
            // First() and Last() below need at least one vertex each.
            var firstVertices = ((IAcadTrace) first).GetVertices();
            var secondVertices = ((IAcadTrace) second).GetVertices();

            var firstSlope = first.SlopeDegree;

            // A shared first vertex or a shared last vertex means both traces are measured away
            // from (or toward) the same point, so one sign is flipped. For example, from a common
            // start, slopes of 10 and -10 become -10 and -10 and match.
            if (firstVertices.First() == secondVertices.First() ||
                firstVertices.Last() == secondVertices.Last())
                firstSlope = -firstSlope;

            // Slopes count as matching when they differ by less than 0.1 degree.
            return Math.Abs(firstSlope - second.SlopeDegree) < 0.1;
        }
        #endregion

        protected override void OnGraphic3dChanged()
        {
            base.OnGraphic3dChanged();
            GlobalId[] gids;
            // After the base update, the nodes connected to this trace are collected and passed to
            // ObjectLinker.CheckNodes to be rechecked.
            Net.WoHlGraphIterator.GetConnectionNodes(out gids, AcId);
            Net.ObjectLinker.CheckNodes(gids);
        }
        #endregion
    }
}
