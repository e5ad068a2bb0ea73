using Evos.Api.Model;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.Common.Extensions;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers;


    /// <summary>
    /// Присоединяет экземпляр продукта Evos к parent-продукту (при вложенной геометрии) или к
    /// подходящему этажу (для корневого случая). Транслирует <em>мировую</em> позицию объекта в
    /// <em>локальную</em> позицию родительского продукта, чтобы компонент не «наследовал»
    /// смещение parent-а дважды.
    /// </summary>
public sealed class EvosInstanceAttacher : IEvosInstanceAttacher
{
    /// <inheritdoc />
    public void AttachInstance(
        IPublishContext publishContext,
        IExchangeProductInstance instance,
        EvosExportableObject exportableObject,
        TransformationMatrix instanceLocation)
    {
        instanceLocation.VerifyArgumentIsNotNull(nameof(instanceLocation));
        exportableObject.VerifyArgumentIsNotNull(nameof(exportableObject));
        instance.VerifyArgumentIsNotNull(nameof(instance));
        publishContext.VerifyArgumentIsNotNull(nameof(publishContext));

        var parentId = exportableObject.BuildingModelObject.ParentOwner;

        // The instance is attached to its parent only when the parent product has already been
        // registered in the cache; otherwise it falls back to floor placement, even if a parent
        // owner is set.
        if (parentId is { } parentGlobalId
            && publishContext.ParentProductCache.TryGet(parentGlobalId, out IExchangeProduct parentProduct, out TransformationMatrix parentLocalTransform))
        {
            AttachInstanceToParent(instance, parentLocalTransform, instanceLocation);
        }
        else
        {
            AttachInstanceToFloor(publishContext, instance, exportableObject, instanceLocation);
        }
    }

    /// <inheritdoc />
    public void AttachInstanceToFloor(
        IPublishContext publishContext,
        IExchangeProductInstance instance,
        EvosExportableObject exportableObject,
        TransformationMatrix instanceLocation)
    {
        publishContext.VerifyArgumentIsNotNull(nameof(publishContext));
        instance.VerifyArgumentIsNotNull(nameof(instance));
        exportableObject.VerifyArgumentIsNotNull(nameof(exportableObject));
        instanceLocation.VerifyArgumentIsNotNull(nameof(instanceLocation));

        var objectFloor = exportableObject.BuildingModelObject.Floor;
        objectFloor.VerifyVariableIsNotNull(nameof(objectFloor));

        //Маппинг объекта на этаж Evos
        var floorMapping = publishContext.EvosFloorsMap.GetFloorMapping(objectFloor);
        floorMapping.VerifyVariableIsNotNull(nameof(floorMapping));
        floorMapping.FloorReference.VerifyVariableIsNotNull(nameof(floorMapping.FloorReference));

        // An object without a floor or a floor mapping throws instead of being placed at the
        // origin.
        instance.Level = floorMapping.FloorReference;

        TransformationMatrix? evosFloorTransformation = floorMapping.TransformationMatrix;
        evosFloorTransformation.VerifyVariableIsNotNull(nameof(evosFloorTransformation));

        //Учитываем трансформацию преобразования Acad в Evos
        var boundingBoxTransformation = evosFloorTransformation * instanceLocation;

        instance.Properties.SetValue(EvosFamilies.SpaceGraphicModel.Transformation, boundingBoxTransformation);
    }

    /// <summary>
    /// Приводит экземпляр к локальной системе parent-а как <c>parentLocal⁻¹ ∘ childLocalTransform</c>
    /// и записывает в свойство <see cref="EvosFamilies.SpaceGraphicModel.Transformation"/>.
    /// </summary>
    /// <param name="instance">Экземпляр, которому присваивается трансформация.</param>
    /// <param name="parentLocalTransform">Трансформация parent-а (из реестра).</param>
    /// <param name="childLocalTransform">Трансформация экземпляра.</param>
    private static void AttachInstanceToParent(
        IExchangePropertyContainer instance,
        TransformationMatrix parentLocalTransform,
        TransformationMatrix childLocalTransform)
    {
        // Removing the parent's transform keeps the parent's offset from being applied twice; for
        // example, a parent at X 1000 and a child at world X 1500 give a local X of 500.
        var value = parentLocalTransform.Inverse() * childLocalTransform;
        instance.Properties.SetValue(EvosFamilies.SpaceGraphicModel.Transformation, value);
    }
}
