/*
 * Resets the mark fields of every IBuildingInfoMark node in a net, then runs the model's
 * processing once for each mark type. GetModel wraps the net's floor contours and those nodes in a
 * BimComplex. It collects the types to process: a mapper may replace an object's runtime type, a
 * variant provider contributes all its variant types, and otherwise the runtime type itself is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.BuildingModel;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public sealed class BuildingMark
{
    /// <summary>
    /// Both dictionaries are keyed by exact runtime type and are kept by reference from the caller.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, IBuildingMarkTypeMapper> _typeMappers;
    private readonly IReadOnlyDictionary<Type, IBuildingMarkVariantProvider> _variantProviders;

    public BuildingMark(
             IReadOnlyDictionary<Type, IBuildingMarkTypeMapper> typeMappers,
             IReadOnlyDictionary<Type, IBuildingMarkVariantProvider> variantProviders
    )
    {
        Guard.ThrowIf.Argument.IsNull(typeMappers);
        Guard.ThrowIf.Argument.IsNull(variantProviders);

        _typeMappers = typeMappers;
        _variantProviders = variantProviders;
    }

    public void MarkObjects(IAcadNet net)
    {
        var (systemsModel, allTypes) = GetModel(net);

        foreach (var obj in systemsModel.AllObjects)
        {
            // Every object is reset before any ProcessModel call, so an object the processing does
            // not reach keeps the placeholders instead of results from an earlier run.
            ResetObjectInfoMark(obj);
        }

        foreach (var type in allTypes)
        {
            systemsModel.ProcessModel(type);
        }
    }

    private static void ResetObjectInfoMark(IBuildingInfoMark obj)
    {
        obj.RoomObj = null;
        obj.FloorObj = null;
        obj.BuildingMark = "B";
        obj.FloorMark = "F";
        obj.RoomMark = "R";
        obj.NumberInBuildingMark = "NB";
        obj.NumberInFloorMark = "NF";
        obj.NumberInRoomMark = "NR";
    }

    private Model GetModel(IAcadNet net)
    {
        var floorContours = net.Nodes.OfType<IBuildingModelFloorContour>();
        var systems = net.GetNodes<IBuildingInfoMark>();
        var systemsModel = new BimComplex(floorContours, systems);

        // The set keeps each type once, so many objects mapping to one type still cause a single
        // ProcessModel call for it.
        var allTypes = new HashSet<Type>();

        foreach (var obj in systemsModel.AllObjects)
        {
            var type = obj.GetType();

            // The lookup uses the exact runtime type, so a subclass of a mapped type falls through
            // to the later checks. A null from GetMarkType keeps the runtime type.
            if (_typeMappers.TryGetValue(type, out var typeMapper))
            {
                Guard.ThrowIf.Variable.IsNull(typeMapper);
                type = typeMapper.GetMarkType(obj) ?? type;
                allTypes.Add(type);
                continue;
            }

            if (_variantProviders.TryGetValue(type, out var variantProvider))
            {
                foreach (var variantType in variantProvider.GetVariantTypes())
                {
                    allTypes.Add(variantType);
                }

                continue;
            }

            allTypes.Add(type);
        }

        return new Model(systemsModel, allTypes);
    }

    private sealed record Model(BimComplex BimComplex, HashSet<Type> TypeGroup);
}
