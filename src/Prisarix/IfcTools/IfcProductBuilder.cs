/*
 * Creates IFC product instances for building model objects. Build resolves a product description
 * and instantiates the IFC class it names. It fills in owner history when present, then applies
 * type and predefined enum data, then names, and finally representation and placement.
 * BuildFlowSegment uses the schema's flow segment class and does only owner history and geometry.
 * Setup must run before either, since both check the representation manager it creates; Reset
 * drops that manager, and both clear the type applier.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.IfcTools.Graphics;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.IfcTools;

internal sealed class IfcProductBuilder
{
    private readonly IIfcProductDescriptionResolver _ifcProductDescriptionResolver;
    private readonly IfcTypeApplier _typeApplier;
    /// <summary>
    /// Null until Setup and again after Reset.
    /// </summary>
    private IfcRepresentationManager? _representationManager;

    public IfcProductBuilder(IIfcProductDescriptionResolver ifcProductDescriptionResolver, IfcTypeApplier typeApplier)
    {
        _ifcProductDescriptionResolver = ifcProductDescriptionResolver;
        _typeApplier = typeApplier;
    }

    /// <summary>
    /// A null colorProvider is passed on as is.
    /// </summary>
    public void Setup(IModelObjectColorProvider? colorProvider)

    {
        _representationManager = new IfcRepresentationManager(colorProvider);
        _typeApplier.Clear();
    }

    public void Reset()
    {
        _representationManager = null;
        _typeApplier.Clear();
    }


    public IIfcProduct Build(IAcadNet net, IIfcModelDecorator model, IBuildingModelObject modelObject, IAcadObject? acadObject)
    {
        Field.IsNull(_representationManager, nameof(_representationManager));

        // When the net and model object give no description, falls back to one resolved from
        // acadObject's runtime type, or from typeof(object) when acadObject is null.
        if (!_ifcProductDescriptionResolver.TryResolve(net, modelObject, out var binding))
            binding = _ifcProductDescriptionResolver.Resolve(acadObject?.GetType() ?? typeof(object));

        var ifcObject = model.NewInstance<IIfcProduct>(binding.ProductInfo.Type);
        Variable.IsNull(ifcObject, nameof(ifcObject));
        if (ifcObject.OwnerHistory is { })
        {
            ifcObject.OwnerHistory.CreationDate = DateTime.Now;
            ifcObject.OwnerHistory.OwningUser = model.DefaultOwningUser;
            ifcObject.OwnerHistory.OwningApplication = model.DefaultOwningApplication;
        }

        // Type data is applied before names and geometry; a description without type or enum info
        // leaves those unset.
        ApplySpecialTypes(model, binding, ifcObject);
        SetNameAndDescription(acadObject, ifcObject, modelObject.PropertiesObject as IIfcObjectDataProvider);
        AttachRepresentation(model, modelObject, ifcObject);
        return ifcObject;
    }

    private void ApplySpecialTypes(IIfcModelDecorator model, IfcProductDescription binding, IIfcObject ifcObject)
    {
        if (binding.ProductTypeInfo is not null)
            _typeApplier.ApplyProductTypeInfo(model, binding.ProductTypeInfo, ifcObject);

        if (binding.ProductPredefinedEnumInfo is not null)
            _typeApplier.TryApplyPredefinedEnumValue(ifcObject, binding.ProductPredefinedEnumInfo);
    }

    /// <summary>
    /// The empty product definition shape is assigned before the manager check, so even without a
    /// manager the product gets a representation with no items; with one, a 3D representation is
    /// added and the object placement is set.
    /// </summary>
    private void AttachRepresentation(IIfcModelDecorator model, IBuildingModelObject modelObject, IIfcProduct ifcObject)
    {
        var productDefinition = model.InstanceFactory.ProductDefinitionShape(_ => { });
        ifcObject.Representation = productDefinition;
        if (_representationManager == null)
            return;

        var representation = _representationManager.Generate3D(modelObject, model);
        ifcObject.ObjectPlacement = _representationManager.GeneratePlacement(modelObject, model);
        productDefinition.Representations.Add(representation);
    }

    /// <summary>
    /// With a null acadObject, name, description and object type stay unset; otherwise all three
    /// come from IfcObjectNamingResolver, using the object's ILabeledObject view when it has one
    /// and the optional data provider.
    /// </summary>
    private static void SetNameAndDescription(IAcadObject? acadObject, IIfcObject ifcObject,
        IIfcObjectDataProvider? dataProvider = null)
    {
        if (acadObject == null)
            return;

        // Looks only at attributes declared on the runtime type itself, not inherited ones; null
        // when absent.
        var objectTypeData =
            acadObject.GetType().GetCustomAttributes(typeof(UgoTypeAttribute), false).FirstOrDefault() as
                UgoTypeAttribute;

        var labeledObject = acadObject as ILabeledObject;

        ifcObject.Name =
            new IfcLabel(IfcObjectNamingResolver.ResolveName(acadObject, labeledObject, dataProvider));

        ifcObject.Description =
            new IfcText(IfcObjectNamingResolver.ResolveDescription(acadObject, labeledObject, dataProvider));

        ifcObject.ObjectType =
            new IfcLabel(IfcObjectNamingResolver.ResolveObjectType(acadObject, dataProvider, objectTypeData));
    }

    public IIfcProduct BuildFlowSegment(IIfcModelDecorator model, IBuildingModelObject modelObject)
    {
        Field.IsNull(_representationManager, nameof(_representationManager));

        var product = model.NewInstance<IIfcProduct>(IfcSchemaDescriptors.For(model.IfcVersion).FlowSegmentType);
        // As in Build, owner history is filled in only when present.
        if (product.OwnerHistory is { })
        {
            product.OwnerHistory.CreationDate = DateTime.Now;
            product.OwnerHistory.OwningUser = model.DefaultOwningUser;
            product.OwnerHistory.OwningApplication = model.DefaultOwningApplication;
        }
        AttachRepresentation(model, modelObject, product);
        return product;
    }
}
