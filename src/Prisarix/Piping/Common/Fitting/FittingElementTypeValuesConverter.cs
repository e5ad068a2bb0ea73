using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Fitting;

/// <summary> Конвертер строк текстов типов для свойств фитинговой детали </summary>
public class FittingElementTypeValuesConverter : ValueListConverter<object, string>
{
    /// <summary>
    /// Copies the element type names, so the shared dictionary is never edited through the list.
    /// </summary>
    protected override List<string> GetValues(object? obj) => new(TbFittingElementHelper.Types.Values);
}
