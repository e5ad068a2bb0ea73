using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;

namespace Prisarix.IfcTools.TypesConfiguration;

/// <summary>
/// Saves and loads the user's mapping of classes to IFC descriptions, one file per IFC schema version.
/// </summary>
internal interface IIfcUserMapSerializer
{
    /// <summary>
    /// Writes <paramref name="mapping"/> to the file of the current schema version.
    /// </summary>
    void SerializeToFile(IReadOnlyDictionary<Type, IfcProductDescription> mapping);

    /// <summary>
    /// The mapping read from the file of the current schema version; empty when there is none.
    /// </summary>
    Dictionary<Type, IfcProductDescription> DeserializeFromFile();
}
