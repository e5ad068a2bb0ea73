/*
 * Base for tables that map double arguments to double values. Each lookup feeds the current Args
 * and Values into an Interpolation instance and evaluates it at the argument. IsInterpolate picks
 * linear mode; otherwise StepMin mode is used.
 */
using System;
using Prisarix.CAE.Model.TableService;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Interpolation;
using Prisarix.ObjectLib.SP130.Localization;

#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable CS8618 // Поле, не допускающее значения NULL, должно содержать значение, отличное от NULL, при выходе из конструктора. Возможно, стоит объявить поле как допускающее значения NULL.
#pragma warning restore IDE0079 // Remove unnecessary suppression

namespace Prisarix.SP130;

public abstract class RangeDoubleTable<R> : ArgValTable<double, double, R>, IRangeDoubleTable
    where R : ArgValRecord<double, double>, new()
{
    protected Interpolation _interpoliator = new();

    /// <summary>
    /// An empty table returns 0 without touching the interpolator. Otherwise the interpolator is
    /// re-initialized on every call, so records added since an earlier lookup are included.
    /// </summary>
    public override double GetValue(double argument)
    {
        if (Args.Count == 0)
        {
            return 0;
        }

        _interpoliator.Initialize(Args.ToArray(), Values.ToArray());
        if (IsInterpolate)
        {
            _interpoliator.Mode = InterpolationMode.Linear;
            return _interpoliator.CalcValue(argument);
        }
        else
        {
            _interpoliator.Mode = InterpolationMode.StepMin;
            return _interpoliator.CalcValue(argument);
        }
    }

    /// <summary>
    /// The base getter throws, so reading SpTable needs an override.
    /// </summary>
    public virtual SpTableEnum SpTable
    {
        get
        {
            throw new Exception("Method not implemented");
        }
    }
}
