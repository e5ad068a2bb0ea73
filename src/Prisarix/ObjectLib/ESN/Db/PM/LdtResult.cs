/*
 * Holds the angle grids and intensity table built by LdtLoader and answers intensity queries by
 * bilinear interpolation. _values is indexed as [horizontal plane][vertical angle index].
 * GetValueAtAngles first brackets the vertical angle. Then it folds the horizontal angle into the
 * stored range according to the symmetry type and brackets it as well. Finally it interpolates
 * along the vertical in two neighbouring planes and between those planes.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

public sealed class LdtResult : IKccResult
{
    /// <summary>
    /// Largest vertical angle, computed once. The guards ensure the list is non-empty, so the -1
    /// seed is always replaced.
    /// </summary>
    private readonly double _curveMaxAngle;

    private readonly List<double> _horizontalAngles;

    private readonly List<double> _verticalAngles;

    private readonly List<List<double>> _values;

    private LdtParameters Parameters { get; }

    public LdtResult(LdtParameters parameters, List<double> horizontalAngles, List<double> verticalAngles, List<List<double>> values)
    {
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        // These guards make the [0] indexing in GetValueAtAngles valid.
        Guard.ThrowIf.Argument.IsNullOrEmpty(horizontalAngles, nameof(horizontalAngles));
        Guard.ThrowIf.Argument.IsNullOrEmpty(verticalAngles, nameof(verticalAngles));
        Guard.ThrowIf.Argument.IsNullOrEmpty(values, nameof(values));
            
        Parameters = parameters;
        _horizontalAngles = horizontalAngles;
        _verticalAngles = verticalAngles;
        _values = values;
        _curveMaxAngle = GetCurveMaxAngle(verticalAngles);
    }

    private static double GetCurveMaxAngle(List<double> verticalAngles)
    {
        double max = -1;
        foreach (double value in verticalAngles)
        {
            if (value > max)
            {
                max = value;
            }
        }
        return max;
    }

    public double GetValueAtAngles(double verticalAngle, double horizontalAngle)
    {
        // The lower bound is the first listed angle and the upper bound is the maximum. Queries
        // outside this range read as 0.
        if (verticalAngle > _curveMaxAngle || verticalAngle < _verticalAngles[0])
        {
            return 0;
        }
            
        // Нахождение индекса подходящего значения вертикального угла
        int leftIndex = 0;
        int rightIndex = 0;
        // Takes the first angle that is not below the request. Example: angles 0, 5, 10 and
        // request 7 give right 2 and left 1, so tangent is (7-5)/(10-5)=0.4. An exact hit on the
        // first angle leaves both indices at 0 and tangent at 0.
        for (int i = 0; i < _verticalAngles.Count; i++)
        {
            if (_verticalAngles[i] >= verticalAngle)
            {
                rightIndex = i;
                if (i > 0)
                {
                    leftIndex = i - 1;
                }
                break;
            }
        }

        double tangent = 0;
        if (leftIndex != rightIndex)
        {
            tangent = (verticalAngle - _verticalAngles[leftIndex]) / (_verticalAngles[rightIndex] - _verticalAngles[leftIndex]);
        }
            
        // Для случая тела вращения горизонтальный угол не учитывается
        if (Parameters.KccSymmetryType == KccSymmetry.VerticalAxis)
        {
            // Rotational symmetry uses only the first plane.
            return _values[0][leftIndex] + (_values[0][rightIndex] - _values[0][leftIndex]) * tangent;
        }

        // Корректировка входного значения горизонтального угла в зависимости от типа симметрии

        if (horizontalAngle < 0)
        {
            // C# % keeps the sign of the dividend, so -30 becomes 360-30=330, and -390 also
            // becomes 330.
            horizontalAngle = 360 + horizontalAngle % 360;
        }

        if (horizontalAngle > 360)
        {
            // Exactly 360 is not reduced here.
            horizontalAngle = horizontalAngle % 360;
        }

        KccSymmetry symmetry = Parameters.KccSymmetryType;
        switch (symmetry)
        {
            case KccSymmetry.VerticalPlane | KccSymmetry.Bilaterally90270:
            {
                // Folds the angle into 0..90. Examples: 135 becomes 45, 200 becomes 20, 300
                // becomes 60. For 270 the % gives 0, but it is not a multiple of 180, so it is set
                // to 90. An angle of 180 stays 0.
                if (horizontalAngle > 90)
                {
                    bool isMultipleOf180 = (horizontalAngle / 90 % 2).EqualsWithEpsilon(0, 1e-5);
                    if (horizontalAngle < 180)
                    {
                        horizontalAngle = 180 - horizontalAngle;
                        horizontalAngle %= 90;
                    }
                    else if (horizontalAngle < 270)
                    {
                        horizontalAngle -= 180;
                        horizontalAngle %= 90;
                    }
                    else
                    {
                        horizontalAngle = 360 - horizontalAngle;
                        horizontalAngle %= 90;
                    }

                    if (!isMultipleOf180 && horizontalAngle.EqualsWithEpsilon(0, 1e-5))
                    {
                        horizontalAngle = 90;
                    }
                }

                break;
            }
            case KccSymmetry.VerticalPlane:
            {
                if (horizontalAngle > 180)
                {
                    // Mirrors the 180..360 half onto 0..180. Example: 250 becomes 110.
                    horizontalAngle = (360 - horizontalAngle) % 180;
                }
                break;
            }
            case KccSymmetry.Bilaterally90270:
            {
                // Shifts by 90, mirrors into 0..180, and shifts back, giving -90..90. Example: 300
                // gives 30, then -60. 200 gives 290, then 70, then -20.
                horizontalAngle = (horizontalAngle + 90) % 360;
                if (horizontalAngle > 180)
                {
                    horizontalAngle = (360 - horizontalAngle) % 180;
                }
                horizontalAngle -= 90;
                break;
            }
        }

        // Нахождение индекса подходящего значения горизонтального угла
        int leftHIndex = 0;
        int rightHIndex = 0;
        bool sigma = false;
        for (int i = 0; i < _horizontalAngles.Count; i++)
        {
            if (_horizontalAngles[i] >= horizontalAngle)
            {
                rightHIndex = i;
                if (i > 0)
                {
                    leftHIndex = i - 1;
                }
                // Stays false when the request lies beyond the last stored horizontal angle.
                sigma = true;
                break;
            }
        }

        // Находим тангенс для горизонтального угла
        double tangentH = 0;
        if (sigma)
        {
            if (leftHIndex != rightHIndex)
            {
                tangentH = (horizontalAngle - _horizontalAngles[leftHIndex]) / (_horizontalAngles[rightHIndex] - _horizontalAngles[leftHIndex]);
            }
        }
        else
        {
            rightHIndex = 0;
            // Wraps between the last and first planes across 360. Example: planes 0..345 in steps
            // of 15 and request 350 give left 23 and right 0, so tangentH is
            // (350-345)/(0+360-345)=1/3.
            leftHIndex = _horizontalAngles.Count - 1;
            tangentH = (horizontalAngle - _horizontalAngles[leftHIndex]) / (_horizontalAngles[rightHIndex] + 360 - _horizontalAngles[leftHIndex]);
        }

        // Проверка индексов на выход за пределы
        if (leftHIndex >= _values.Count || rightHIndex >= _values.Count)
        {
            return 0;
        }

        // Нахождение значений для горизонтального и вертикального углов и их линейная интерполяция
        double firstValue = _values[leftHIndex][leftIndex] + (_values[leftHIndex][rightIndex] - _values[leftHIndex][leftIndex]) * tangent;
        double secondValue = _values[rightHIndex][leftIndex] + (_values[rightHIndex][rightIndex] - _values[rightHIndex][leftIndex]) * tangent;

        // Возвращаем полученное значение
        return firstValue + (secondValue - firstValue) * tangentH;
    }

    /// <summary>
    /// Returns true for every instance, so KccParseData rejects an LDT result only when it is null.
    /// </summary>
    public bool IsValid()
    {
        return true;
    }
}
