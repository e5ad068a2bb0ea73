/*
 * Accepts a scale string only if it parses as an invariant-culture decimal that is not effectively
 * zero.
 */
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Utils;
using Prisarix.Extensions;
using System.Globalization;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc />
[Component]
internal sealed class ScaleValidationService : IScaleValidationService
{
    /// <inheritdoc />
    public bool IsScaleValid(string scale)
    {
        Guard.ThrowIf.Argument.IsNull(scale);

        // AllowDecimalPoint alone rejects signs, whitespace, exponents and group separators, so
        // "-2" and " 2" fail while "0.5" passes.
        var result = double.TryParse(scale, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var value);
        // Values within 1e-05 of zero count as zero, so "0.000001" fails; a failed parse leaves
        // value at 0, which is also zero.
        var isZero = value.IsZero(1e-05);

        return result && !isZero;
    }
}
