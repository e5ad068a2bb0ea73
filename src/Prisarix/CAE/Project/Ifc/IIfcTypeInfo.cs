/*
 * Gives, for each supported IFC version, an object type, a special type and a special-type value.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.CAE.Project.Ifc;

public interface IIfcTypeInfo
{
    Type GetObjectType(IfcSupportVersions version);
    Type GetSpecialType(IfcSupportVersions version);
    string GetSpecialTypeValue(IfcSupportVersions version);
}
