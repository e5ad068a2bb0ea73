using System.Collections.Generic;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// The property values of a CDS product or product instance, by property description id.
/// </summary>
public interface ICdsPropertyValues
{
    IReadOnlyDictionary<string, ICdsPropertyValue> Values { get; }
}
