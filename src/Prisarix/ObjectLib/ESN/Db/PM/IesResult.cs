/*
 * Holds one parsed light distribution curve and returns the intensity for any pair of vertical and
 * horizontal angles. The symmetry is worked out from the first and last horizontal angles. That
 * symmetry decides how a requested horizontal angle is folded back into the stored range before
 * bilinear interpolation over the vertical × horizontal grid. IsValid compares the stored grid
 * with the counts from the header, which can differ when the text ended early.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Представляет собой данные кривой светораспределения.
/// </summary>
public sealed class IesResult : IKccResult
{
    /// <summary>
    /// Параметры файла.
    /// </summary>
    public IesParameters Parameters { get; }

    /// <summary>
    /// Информация файла.
    /// </summary>
    public readonly Dictionary<string, string> Info;

    /// <summary>
    /// GetValueAtAngles searches this list and _verticalAngles for the first entry at or above the
    /// target, so both must be in ascending order.
    /// </summary>
    private readonly List<double> _horizontalAngles;

    private readonly List<double> _verticalAngles;

    /// <summary>
    /// Indexed [horizontal][vertical]. The lists are kept as passed in, not copied.
    /// </summary>
    private readonly List<List<double>> _values;

    /// <summary>
    /// Конструктор принимает параметры, информацию о файле, углы и значения освещения
    /// </summary>
    public IesResult(IesParameters parameters, Dictionary<string, string> info, List<double> horizontalAngles, List<double> verticalAngles, List<List<double>> lightValues) 
    {
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        Guard.ThrowIf.Argument.IsNull(info, nameof(info));
        Guard.ThrowIf.Argument.IsNullOrEmpty(horizontalAngles, nameof(horizontalAngles));
        Guard.ThrowIf.Argument.IsNullOrEmpty(verticalAngles, nameof(verticalAngles));
        Guard.ThrowIf.Argument.IsNullOrEmpty(lightValues, nameof(lightValues));


        // Only the row count is checked here. Row length against the vertical angles is checked by
        // IsValid.
        if (lightValues.Count != horizontalAngles.Count)
            throw new System.Exception("Amount of horisontal angles are not equal to amount of horizontal angles in lightValues");

        Parameters = parameters;
        Info = info;
        _horizontalAngles = horizontalAngles;
        _verticalAngles = verticalAngles;
        _values = lightValues;
    }

    /// <summary>
    /// Метод проверки симметрии кривой светораспределения
    /// </summary>
    private KccSymmetry KccSymmetry
    {
        get
        {
            // Recomputed on every access. The checks run in order, so a first angle of -90 wins
            // over everything. A last angle of 0 means a single plane, 90 means quadrants and 180
            // means a half plane. 90…270 means bilateral symmetry, and anything else, such as
            // 0…360, means no symmetry.
            var last = _horizontalAngles[_horizontalAngles.Count - 1];
            var first = _horizontalAngles[0];

            if (first.EqualsWithEpsilon(-90))
                return KccSymmetry.VerticalPlaneNeg90;
            if (last.EqualsWithEpsilon(0))
                return KccSymmetry.VerticalAxis;
            if (last.EqualsWithEpsilon(90))
                return KccSymmetry.Quadrants;
            if (last.EqualsWithEpsilon(180))
                return KccSymmetry.VerticalPlane;
            if (first.EqualsWithEpsilon(90) && last.EqualsWithEpsilon(270))
                return KccSymmetry.Bilaterally90270;

            return KccSymmetry.NoSymmetry;
        }
    }

    /// <summary>
    /// Used only for VerticalPlaneNeg90. At horizontal 90 or 270 the vertical angle becomes the
    /// horizontal one, negated for 270, and vertical becomes 0: (30, 270) gives vertical 0,
    /// horizontal -30. At 180, (30, 180) gives (-30, 0). Other horizontal angles are unchanged
    /// apart from the wrap above 270.
    /// </summary>
    private CorrectedAngles CorrectAnglesForNegSymmetry(double verticalAngleIn, double horizontalAngleIn)
    {
        var angles = new CorrectedAngles(verticalAngleIn, horizontalAngleIn);
        if (angles.HorizontalAngle.EqualsWithEpsilon(90) || angles.HorizontalAngle.EqualsWithEpsilon(270))
        {
            if (angles.HorizontalAngle.EqualsWithEpsilon(270))
                angles.VerticalAngle *= (-1);

            angles.HorizontalAngle = angles.VerticalAngle;
            angles.VerticalAngle = 0;
        }
        else if (angles.HorizontalAngle.EqualsWithEpsilon(180))
        {
            angles.HorizontalAngle = 0;
            angles.VerticalAngle *= (-1);
        }
        if (angles.VerticalAngle > 270)
            angles.VerticalAngle -= 360;
        if (angles.HorizontalAngle > 270)
            angles.HorizontalAngle -= 360;
        return angles;
    }

    private double CorrectHorAngle(double horizontalAngleIn)
    {
        var angle = horizontalAngleIn;
        // Outside the -90 case, negative angles are shifted into 0…360 and angles above 360 are
        // reduced by modulo: -45 becomes 315 and 400 becomes 40.
        if (KccSymmetry != KccSymmetry.VerticalPlaneNeg90)
        {
            if (angle < 0)
                angle = (360 + angle);

            if (angle > 360)
                angle %= 360;
        }

        if (KccSymmetry == KccSymmetry.Quadrants)
        {
            if (angle > 90)
            {
                // Folds into 0…90: 135 → 45, 200 → 20, 300 → 60. Exact odd multiples of 90 would
                // fold to 0, so they are set back to 90. For example, 270 gives 360-270 = 90, then
                // 90 % 90 = 0, and because 270/90 = 3 is odd the angle becomes 90. 180 and 360
                // stay 0.
                var isDouble = ((angle / (double)(90)) % 2).EqualsWithEpsilon(0);
                if (angle < 180)
                {
                    angle = 180 - angle;
                    angle %= 90;
                }
                else if (angle < 270)
                {
                    angle = angle - 180;
                    angle %= 90;
                }
                else
                {
                    angle = 360 - angle;
                    angle %= 90;
                }

                if (!isDouble && angle.EqualsWithEpsilon(0))
                    angle = 90;
            }
        }
        else if (KccSymmetry == KccSymmetry.VerticalPlane)
        {
            // Mirrors the far half onto 0…180: 270 → 90, 200 → 160.
            if (angle > 180)
                angle = (360 - angle) % 180;
        }
        else if (KccSymmetry == KccSymmetry.Bilaterally90270)
        {
            // Maps the other half into 90…270: 300 → 240, 30 → 150.
            if (angle > 270)
                angle = 360 - angle + 180;
            if (angle < 90)
                angle = 180 - angle;
        }

        return angle;
    }

    private struct CorrectedAngles
    {
        public double VerticalAngle;
        public double HorizontalAngle;

        public CorrectedAngles(double vertical, double horizontal)
        {
            VerticalAngle = vertical;
            HorizontalAngle = horizontal;
        }
    }

    /// <summary>
    /// Метод расчёта освещения в любой точке
    /// </summary>
    public double GetValueAtAngles(double verticalAngle, double horizontalAngle)
    {
        // Any exception, such as an index past the end of a short row, yields 0 rather than
        // propagating.
        try
        {
            if (KccSymmetry == KccSymmetry.VerticalPlaneNeg90)
            {
                var correctedAngles = CorrectAnglesForNegSymmetry(verticalAngle, horizontalAngle);
                verticalAngle = correctedAngles.VerticalAngle;
                horizontalAngle = correctedAngles.HorizontalAngle;
            }

            // Requests outside the stored vertical range give 0 instead of being extrapolated.
            // After the -90 correction this includes negative vertical angles when the list starts
            // at 0.
            if (verticalAngle > _verticalAngles[_verticalAngles.Count - 1] ||
                verticalAngle < _verticalAngles[0])
            {
                return 0;
            }

            #region Корректировка вертикального и поиск индексов

            var verticalIndBelow = 0;
            var verticalIndAbove = 0;

            // With angles 0, 10, 20 and a request of 15, the search gives above = 2 and below = 1.
            // A request equal to the first angle leaves both at 0, so no interpolation weight is
            // needed.
            for (var i = 0; i < _verticalAngles.Count; i++)
                if (_verticalAngles[i] >= verticalAngle)
                {
                    verticalIndAbove = i;
                    if (i > 0)
                        verticalIndBelow = i - 1;
                    break;
                }

            // Continuing that example, vertK = (15-10)/(20-10) = 0.5. For an exact match at i > 0,
            // vertK is 1, which selects the value at i.
            var vertK = 0.0;
            if (verticalIndBelow != verticalIndAbove)
            {
                vertK = (verticalAngle - _verticalAngles[verticalIndBelow]) /
                        (_verticalAngles[verticalIndAbove] - _verticalAngles[verticalIndBelow]);
            }

            // A single-plane curve needs no horizontal step, so only row 0 is interpolated.
            if (KccSymmetry == KccSymmetry.VerticalAxis)
            {
                return _values[0][verticalIndBelow] + 
                    (_values[0][verticalIndAbove] - _values[0][verticalIndBelow]) * vertK;
            }

            #endregion

            #region Корректировка горизонтального и поиск индексов

            horizontalAngle = CorrectHorAngle(horizontalAngle);

            var horizontalIndBelow = 0;
            var horizontalIndAbove = 0;

            var found = false;
            // found stays false when the folded angle lies beyond the last stored horizontal
            // angle.
            for (var i = 0; i < _horizontalAngles.Count; i++)
                if (_horizontalAngles[i] >= horizontalAngle)
                {
                    horizontalIndAbove = i;
                    if (i > 0)
                        horizontalIndBelow = i - 1;
                    found = true;
                    break;
                }

            var horizK = 0.0;
            if (found)
            {
                if (horizontalIndBelow != horizontalIndAbove)
                {
                    horizK = (horizontalAngle - _horizontalAngles[horizontalIndBelow]) /
                            (_horizontalAngles[horizontalIndAbove] - _horizontalAngles[horizontalIndBelow]);
                }
            }
            else
            {
                // Interpolates across the wrap from the last angle to the first + 360. With 0, 90,
                // 180, 270 and a request of 315, horizK = (315-270)/(0+360-270) = 0.5.
                horizontalIndAbove = 0;
                horizontalIndBelow = _horizontalAngles.Count - 1;
                horizK = (horizontalAngle - _horizontalAngles[horizontalIndBelow]) /
                         (_horizontalAngles[horizontalIndAbove] + 360.0 - _horizontalAngles[horizontalIndBelow]);
            }

            #endregion

            // Interpolates vertically in both neighbouring horizontal rows, then blends the two
            // results by horizK.
            var vertTemp1 = _values[horizontalIndBelow][verticalIndBelow] +
                    (_values[horizontalIndBelow][verticalIndAbove] - _values[horizontalIndBelow][verticalIndBelow]) * vertK;
            var vertTemp2 = _values[horizontalIndAbove][verticalIndBelow] +
                        (_values[horizontalIndAbove][verticalIndAbove] - _values[horizontalIndAbove][verticalIndBelow]) * vertK;

            return vertTemp1 + (vertTemp2 - vertTemp1) * horizK;
        }
        catch
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Метод валидирует результаты парсинга кривой светораспределения.
    /// </summary>
    public bool IsValid()
    {
        // The row count must equal the header count. Rows may be longer than the vertical count
        // but not shorter.
        if (_values.Count != Parameters.HorizontalAnglesNumber)
        {
            return false;
        }
        return _values.All(list => list.Count >= Parameters.VerticalAnglesNumber);
    }
}
