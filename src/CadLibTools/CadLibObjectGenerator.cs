/*
 * Turns one building model object into a CadLib object: it writes the object's string properties
 * and identification properties, adds it to the database under the current category, links it to
 * the BIM model when one is set, and asks the view generator for its geometry. The category,
 * catalog, grid id, BIM model and model transformation are state kept between calls, set through
 * the setter methods, and used by every later GenerateCadLibObject call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CadLibTools.ViewParts;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ObjectsStuff.PropertiesGenerator;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace CadLibTools;

[ComponentAttribute(Singletone = false)]
internal sealed class CadLibObjectGenerator : ICadLibObjectGenerator
{
    private readonly IAcadObjectStringPropertiesGenerator _propertiesGenerator;
    /// <summary>
    /// Stays -1 until SetModelTransformationMatrix is called; it is passed on as the grid for each
    /// object in the BIM model.
    /// </summary>
    private int _gridId = -1;
    private string CategoryName { get; set; } = "Prisarix";
    private string CatalogName { get; set; } = string.Empty;
    private readonly ICadLibViewGenerator _viewGenerator;
    private readonly IObjectIdentificationPropertiesGenerator? _identificationPropertiesGenerator;
    
    public CadLibObjectGenerator(IAcadObjectStringPropertiesGenerator propertiesGenerator,
        ICadLibViewGenerator viewGenerator, IObjectIdentificationPropertiesGenerator identificationPropertiesGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(identificationPropertiesGenerator, nameof(identificationPropertiesGenerator));
        Guard.ThrowIf.Argument.IsNull(viewGenerator, nameof(viewGenerator));
        Guard.ThrowIf.Argument.IsNull(propertiesGenerator, nameof(propertiesGenerator));
        _propertiesGenerator = propertiesGenerator;
        _viewGenerator = viewGenerator;
        _identificationPropertiesGenerator = identificationPropertiesGenerator;
    }
    /// <summary>
    /// Keeps the grid id here and passes the placement on to the view generator, which applies it
    /// to every view it attaches.
    /// </summary>
    public void SetModelTransformationMatrix(Point3d pos, Point3d axisX, Point3d axisY, Point3d axisZ, int gridId)
    {
        _gridId = gridId;
        _viewGenerator.SetModelTransformationMatrix(pos, axisX, axisY, axisZ);
    }

    private CadLibTools.BimModel.ICadLibBimModel? BimModel { get; set; } = null!;
    public void SetBimModel(CadLibTools.BimModel.ICadLibBimModel bimModel)
    {
        BimModel = bimModel;
    }

    public void SetObjectCategoryName(string systemName)
    {
        CategoryName = systemName;
    }

    public void SetObjectCatalogName(string catalogName)
    {
        CatalogName = catalogName;
    }

    public void GenerateCadLibObject(IBuildingModelObject modelObj, IAcadNet net, ICwCadLibDatabase cadLibDatabase)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibDatabase, nameof(cadLibDatabase));
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(modelObj, nameof(modelObj));

        // The CAD object is opened through the owner of the model object, and a missing object
        // throws instead of creating an empty CadLib object.
        var acadObj = net.OpenObject(modelObj.Owner);
        if (acadObj == null)
            throw new ArgumentNullException();
        var cadLibObj = cadLibDatabase.CreateCadLibObject(acadObj.TitleName);
        // The model object's own PropertiesObject, when present, supplies the properties;
        // otherwise the opened CAD object does.
        var propsObj = (object?)modelObj.PropertiesObject ?? acadObj;

        // The id is built from the CAD object's AcId together with the sub-id, which is only given
        // when the properties object implements IBuildingModelObjectSubId, so parts of one CAD
        // object can get different ids.
        var modelObjectId = acadObj.AcId.ToGuid((modelObj.PropertiesObject as IBuildingModelObjectSubId)?.SubId);
        GetProperties(propsObj, modelObjectId).ForEach(pi => cadLibObj.SetProperty(pi.Name, pi.DisplayName, pi.Category, pi.Value));

        // The object is added to the database before the BIM links and views are set on it.
        cadLibDatabase.AddCadLibObject(cadLibObj, CategoryName);
        if (BimModel is not null)
        {
            BimModel.SetObjectConnectionToBimModel(modelObj, cadLibObj);
            BimModel.SetObjectCatalogToBimModel(cadLibObj, CatalogName);
            BimModel.SetObjectGridToBimModel(cadLibObj, _gridId);
        }
        
        _viewGenerator.GenerateView(modelObj, cadLibObj, cadLibDatabase);
    }

    /// <summary>
    /// String properties come first and identification properties follow, in one list that is
    /// written in that order.
    /// </summary>
    private IReadOnlyList<StringPropertyData> GetProperties(object propertyObject, Guid modelObjectId)
    {
        var props = _propertiesGenerator.GetProperties<StringPropertyData>(propertyObject);
        var idProps = _identificationPropertiesGenerator!.GetProperties(propertyObject, modelObjectId);
        return props.Concat(idProps).ToList();
    }
}
