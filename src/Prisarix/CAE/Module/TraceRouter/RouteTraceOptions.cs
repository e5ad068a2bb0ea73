/*
 * Holds one shared set of options for drawing a trace along a slope: the calculation mode, the
 * heights of the first and last points, and the slope angle in degrees. Changing the mode, a
 * height or the angle recomputes the fixed segment length in the shared DrawTraceOptions whenever
 * fixed-segment routing is on. That length is the height difference divided by the tangent of the
 * slope. The angle is stored unrounded in Slope and shown rounded, either as degrees or as its
 * tangent. Every setter except LastPointHeight and Slope raises OptionsChanged.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Reflection;
using System;
using PlatformLocalization = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.CAE.Module.TraceRouter
{
    /// <summary>
    /// Опции трассы по наклонной
    /// </summary>
    public sealed class RouteTraceOptions : IRouteTraceOptions
    {
        /// <summary>
        /// Backing field for Instance, created on first access.
        /// </summary>
        private static RouteTraceOptions _instance;
        private DrawSlopeMode _drawSlopeMode;
        private double _firstPointHeight;
        private double _lastPointHeight;

        public static RouteTraceOptions Instance =>
            (_instance ??= new RouteTraceOptions());

        public event EventHandler OptionsChanged;

        private void InvokeOptionsChanged() => OptionsChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Способ расчета наклонной
        /// </summary>
        [Property(
            Text = RouteTraceCommand.DrawSlopeModeText,
            Category = PlatformLocalization.Appearance)]
        [PropertyOrder(200)]
        public DrawSlopeMode DrawSlopeMode
        {
            get => _drawSlopeMode;
            set
            {
                if (_drawSlopeMode == value)
                    return;

                // Fixed-segment routing is switched on only for ByAngleAndBothPoints. It is set
                // before UpdateFixedSegmentSize because that method reads this flag.
                DrawTraceOptions.Instance.FixedSegmentRouting = value == DrawSlopeMode.ByAngleAndBothPoints;
                _drawSlopeMode = value;
                UpdateFixedSegmentSize();
                InvokeOptionsChanged();
            }
        }

        /// <summary>
        /// Worked example: first height 0, last 100, Slope 45 gives 100 / tan(45°) = 100. With
        /// Slope 0 the tangent is 0, so the division gives infinity, or NaN when both heights
        /// match. The previous size is then kept.
        /// </summary>
        private void UpdateFixedSegmentSize()
        {
            if (DrawTraceOptions.Instance.FixedSegmentRouting)
            {
                double difference = LastPointHeight - FirstPointHeight;
                // Slope is converted from degrees to radians, and the result is rounded to a whole
                // unit. Heights come through the rounding getters.
                double result = Math.Round(difference / Math.Tan(Slope / 180 * Math.PI));
                if (!double.IsNaN(result) && !double.IsInfinity(result))
                {
                    // A descent gives a negative quotient, so Abs keeps the size positive either
                    // way.
                    DrawTraceOptions.Instance.FixedSegmentSize = Math.Abs(result);
                }
            }
        }

        /// <summary>
        /// Высота первой точки
        /// </summary>
        [Property(
            Text = CommandsResources.Pipe5Text,
            Category = PlatformLocalization.Appearance,
            TypeConverter = typeof(RouteHeightValuesProvider)),
         DynamicPropertyText(typeof(PipeSettingsFirstPointHeightText))]
        [PropertyOrder(202)]
        public double FirstPointHeight
        {
            // The getter rounds to a whole unit while the raw value is kept.
            get => Math.Round(_firstPointHeight);
            set
            {
                _firstPointHeight = value;
                // In ByFirstAndLastPoints mode the last height is made equal to the first. The
                // value is also passed to HeightHelper.AddNewHeight.
                if (DrawSlopeMode == DrawSlopeMode.ByFirstAndLastPoints)
                {
                    _lastPointHeight = value;
                    HeightHelper.AddNewHeight(_firstPointHeight);
                }
                InvokeOptionsChanged();
                // Here listeners are notified before FixedSegmentSize is recalculated.
                UpdateFixedSegmentSize();
            }
        }

        /// <summary>
        /// Высота последней точки
        /// </summary>
        [Property(
            Text = CommandsResources.Pipe6Text,
            Category = PlatformLocalization.Appearance)]
        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(DrawSlopeModeIsByFirstAndLastPointsOrByAngleAndBothPoints))]
        public double LastPointHeight
        {
            get => Math.Round(_lastPointHeight);
            set
            {
                // The raw value is stored and the getter rounds it.
                _lastPointHeight = value;
                UpdateFixedSegmentSize();
            }
        }

        /// <summary>
        /// Уклон в градусах
        /// </summary>
        public double Slope { get; set; }

        /// <summary>
        /// Уклон в градусах
        /// </summary>
        [Property(
            Text = CommandsResources.Pipe7Text,
            Category = PlatformLocalization.Appearance)]
        [PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(DrawSlopeModeIsByAngleAndBothPointsOrByAngleAndFirstPoint))]
        public double SlopeDegree
        {
            get => Math.Round(Slope, 2);
            set
            {
                // Angles beyond ±89 degrees are ignored without error. This keeps the tangent used
                // by UpdateFixedSegmentSize and CalcLastPointHeight finite.
                if (Math.Abs(value) > 89)
                {
                    return;
                }

                Slope = value;
                UpdateFixedSegmentSize();
                InvokeOptionsChanged();
            }
        }

        /// <summary>
        /// Уклон в тангенсе
        /// </summary>
        [Property(
            Text = CommandsResources.Pipe8Text,
            Category = PlatformLocalization.Appearance)]
        [PropertyOrder(206)]
        [DynamicPropertyFilter(typeof(DrawSlopeModeIsByAngleAndBothPointsOrByAngleAndFirstPoint))]
        public double SlopeRate
        {
            // Tangent of the stored angle, rounded to three decimals. For example, Slope 45 gives
            // 1 and Slope 30 gives 0.577.
            get => Math.Round(Math.Tan(Slope * Math.PI / 180), 3);
            set
            {
                // The rate is turned back into degrees with arctangent. Rates above about 57.29,
                // the tangent of 89°, are rejected like large angles.
                double angle = Math.Atan(value) / Math.PI * 180;
                if (Math.Abs(angle) > 89)
                {
                    return;
                }

                Slope = angle;
                UpdateFixedSegmentSize();
                InvokeOptionsChanged();
            }
        }

        /// <summary>
        /// Uses the unrounded Slope. For example, Slope 45, length 10 and first height 5 give 15; a
        /// negative slope gives a lower last point.
        /// </summary>
        public double CalcLastPointHeight(double length, double firstPointHeight) =>
            firstPointHeight + Math.Tan(Math.PI * Slope / 180) * length;
    }
}
