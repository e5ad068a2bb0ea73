using System;
using System.Collections.Generic;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// The description of a property of a CDS family.
/// </summary>
public interface ICdsPropertyDescription
{
    /// <summary> The property's id, unique in its family. </summary>
    string Id { get; }

    /// <summary> The family the property belongs to. </summary>
    CdsFamilyId FamilyId { get; }

    string Name { get; }

    /// <summary> The type of the property's values. </summary>
    Type PropertyType { get; }

    string? Clarification { get; }

    string? CategoryName { get; }

    /// <summary> The allowed values of an enumeration property. </summary>
    IReadOnlyList<string> RangeValidValues { get; }
}
