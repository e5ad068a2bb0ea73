using System.Collections.Generic;
using Evos.CommonValueObjects;

namespace Evos.Api.Model;

/// <summary>
/// A property whose values are texts of a list the family defines.
/// </summary>
public interface IExchangeCustomEnumPropertyDescription : IExchangePropertyDescription<CustomEnumValue>
{
    /// <summary>
    /// The texts the property may take, in the order the family defines them.
    /// </summary>
    IReadOnlyList<string> RangeValidValues { get; }
}
