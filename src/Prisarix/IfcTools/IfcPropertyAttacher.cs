/*
 * Attaches properties to an IFC product by choosing the source object, its type text and its
 * identity, and handing them to the properties generator.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform.Localization;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools;

internal sealed class IfcPropertyAttacher
{
    public IfcPropertyAttacher(IIfcPropertiesGenerator propertiesGenerator)
    {
        PropertiesGenerator = propertiesGenerator;
    }

    public IIfcPropertiesGenerator PropertiesGenerator { get; }

    public void AttachProperties(IIfcModelDecorator model, IAcadObject? acadObj, IBuildingModelObject buildingModelObject,
        IIfcProduct ifcObj)
    {
        // The model object's PropertiesObject wins over the acad object when it is not null.
        var obj = buildingModelObject.PropertiesObject ?? acadObj;

        var subObject = buildingModelObject.PropertiesObject as IBuildingModelObjectSubId;

        // The id is built from the acad object's AcId plus the sub id when PropertiesObject
        // carries one; with no acad object it becomes Guid.Empty.
        var id = acadObj?.AcId.ToGuid(subObject?.SubId);
        PropertiesGenerator.AddPropertiesToObject(model, ifcObj, obj, GetObjectTypeId(acadObj), id ?? default);
    }

    private static string? GetObjectTypeId(object? obj)
    {
        var objectTypeData =
            obj?.GetType().GetCustomAttributes(typeof(UgoTypeAttribute), false).FirstOrDefault() as
                UgoTypeAttribute;
        if (objectTypeData == null)
            return null;
        return LocalizationManager.Localize(objectTypeData.Text);
    }
}
