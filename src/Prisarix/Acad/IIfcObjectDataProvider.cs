/*
 * Exposes an object's IFC name, description and object type as strings.
 */
namespace Prisarix.Acad;

public interface IIfcObjectDataProvider
{
    string IfcName { get; }
    string IfcDescription { get; }
    string IfcObjectType { get; }
}
