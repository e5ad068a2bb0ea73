/*
 * Integer-argument counterpart of RangeDoubleTable. On each call, GetValue converts Args to
 * doubles, hands them with Values to a private Interpolation instance, and evaluates it at the
 * argument. It evaluates linearly when IsInterpolate is set and in StepMin mode otherwise. An
 * empty table yields 0.
 */
using System;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Studio.Interpolation;

#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable CS8618 // Поле, не допускающее значения NULL, должно содержать значение, отличное от NULL, при выходе из конструктора. Возможно, стоит объявить поле как допускающее значения NULL.
#pragma warning restore IDE0079 // Remove unnecessary suppression

namespace Prisarix.SP130;

public abstract class RangeIntDoubleTable<R> : ArgValTable<int, double, R>, IRangeIntTable
    where R : ArgValRecord<int, double>, new()
{
    private readonly Interpolation _interpolation = new();

    public override double GetValue(int argument)
    {
        if (Args.Count == 0)
        {
            return 0;
        }

        // ConvertAll builds a new list of doubles because the interpolator takes double arrays;
        // for example, [1, 5] becomes [1.0, 5.0]. The int argument passed below widens to double
        // implicitly.
        var dlist = Args.ConvertAll(IntToDoubleConvertor);

        _interpolation.Initialize(dlist.ToArray(), Values.ToArray());
        if (IsInterpolate)
        {
            _interpolation.Mode = InterpolationMode.Linear;
            return _interpolation.CalcValue(argument);
        }
        else
        {
            _interpolation.Mode = InterpolationMode.StepMin;
            return _interpolation.CalcValue(argument);
        }
    }

    private double IntToDoubleConvertor(int intVal)
    {
        return intVal;
    }

    /// <summary>
    /// Throws in the base, as RangeDoubleTable.SpTable does.
    /// </summary>
    public virtual SpTableEnum SpTable
    {
        get
        {
            throw new Exception("Method not implemented");
        }
    }

}
