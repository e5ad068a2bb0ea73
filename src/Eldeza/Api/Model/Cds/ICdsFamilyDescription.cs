using System.Collections.Generic;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A CDS family description: a named set of property descriptions.
/// </summary>
public interface ICdsFamilyDescription
{
    CdsFamilyId Id { get; }

    string Name { get; }

    /// <summary> The family's property descriptions, by id. </summary>
    IReadOnlyDictionary<string, ICdsPropertyDescription> PropertyDescriptions { get; }
}
