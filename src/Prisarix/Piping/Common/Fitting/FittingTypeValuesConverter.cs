/*
 * Lists the texts of TbFittingHelper.Types as values, copying them into a new list on each call.
 */
using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Fitting;

public class FittingTypeValuesConverter : ValueListConverter<object, string>
{
    protected override List<string> GetValues(object? obj) => new(TbFittingHelper.Types.Values);
}
