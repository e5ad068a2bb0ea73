/*
 * Builds and holds one heating network between an input and an output object of a building model.
 * Build finds the model objects for the input and output and stops early if either is missing or
 * the input is not a graph vertex. Otherwise it fills the reachable objects, all calculation
 * vertices and the circulating rings from the graph and ring builders. Calculate then passes the
 * network to each calculator in the order given. Build appends to its lists without clearing them,
 * so each call adds to what an earlier call left.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc;

internal sealed class HeatingNetwork : IHeatingCalcNetwork
{
    public IHeatingInput Input { get; }
    public IHeatingOutput Output { get; }
    private IHeatingOrientedGraphBuilder GraphBuilder { get; }
    private IHeatingRingsBuilder RingsBuilder { get; }
    public List<IHeatingCalcModelObject> ModelObjects { get; } = new List<IHeatingCalcModelObject>();
    public List<IHeatingCirculatingRing> Rings { get; } = new List<IHeatingCirculatingRing>();
    public List<IHeatingCirculatingRing> BalancingRings { get; set; } = new List<IHeatingCirculatingRing>();
    public List<IBuildingModelObject> ReachableObjects { get; } = new List<IBuildingModelObject>();

    public HeatingNetwork(IHeatingInput input,
        IHeatingOutput output,
        IHeatingOrientedGraphBuilder graphBuilder,
        IHeatingRingsBuilder ringsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(ringsBuilder, nameof(ringsBuilder));
        Guard.ThrowIf.Argument.IsNull(graphBuilder, nameof(graphBuilder));
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));
        Input = input;
        Output = output;
        GraphBuilder = graphBuilder;
        RingsBuilder = ringsBuilder;
    }


    public void Build(IBuildingModelBuilding building)
    {
        // The building is stored even when the build stops early, so NetMasterObjectForRings can
        // still search it.
        BuildingModel = building;
        InputModel = FindModelObjectByRealObject(building, Input);
        OutputModel = FindModelObjectByRealObject(building, Output);
        if (InputModel == null || OutputModel == null)
        {
            return;
        }
        HtOrientedGraphResult graphResult = GraphBuilder.Build(this, building);
        // Reachable objects are recorded before the root check and stay recorded if the input is
        // not a vertex.
        ReachableObjects.AddRange(graphResult.ReachableObjects);
        if (!graphResult.AllVertices.TryGetValue(InputModel, out IHeatingCalcModelObject inObject))
        {
            return;
        }

        Root = inObject;
        ModelObjects.AddRange(graphResult.AllVertices.Values);
        // Rings are searched only after Root and ModelObjects are filled, since the builder
        // receives this whole network.
        List<IHeatingCirculatingRing> rings = RingsBuilder.FindCirculatingRings(this);
        Rings.AddRange(rings);
    }
    
    public void Calculate(IEnumerable<IHeatingCalcNetworkCalculator> calculators)
    {
        calculators.ForEach(calculator => calculator.CalcNetwork(this));
    }
    

    public IBuildingModelBuilding BuildingModel { get; private set; }

    /// <summary>
    /// A new list snapshot is made on every read.
    /// </summary>
    public IEnumerable<IHeatingCalcRegulationFixtureModelObject> RegulationFixtures => ModelObjects.OfType<
        IHeatingCalcRegulationFixtureModelObject>().ToList();

    /// <summary>
    /// Returns the first ring flagged as main, or null if none is flagged.
    /// </summary>
    public IHeatingCirculatingRing MainRing => Rings.FirstOrDefault(r => r.IsMain);

    public string Name => Input.TitleName;
    public IBuildingModelObject InputModel { get; private set; }
    public IBuildingModelObject OutputModel { get; private set; }

    /// <summary>
    /// Объект, относительно которого составляются кольца: узел-владелец входа, если он есть в модели здания, иначе вход
    /// </summary>
    public IBuildingModelObject NetMasterObjectForRings
    {
        get
        {
            IAcadNode mainAcadNode = Input.MainAcadNodeOwner;
            // Throws when the input has no main node owner.
            Guard.ThrowIf.Variable.IsNull(mainAcadNode, "masterObject");
            IBuildingModelObject obj = FindModelObjectByRealObject(BuildingModel, mainAcadNode);
            if (obj != null)
            {
                return obj;
            }

            return InputModel;
        }
    }

    public IHeatingCalcModelObject Root { get; private set; }

    private static IBuildingModelObject FindModelObjectByRealObject(IBuildingModelBuilding building, IAcadObject realObject)
    {
        // Returns null when the owner's floor contour is missing or belongs to another building.
        // Otherwise it returns the first model object whose Owner equals the object's AcId.
        var floorContour = realObject.MainAcadNodeOwner.GetContour<IBuildingModelFloorContour>();
        if (building.BuildingIndex != floorContour?.BuildingIndex)
        {
            return null;
        }

        return building.AllObjects.FirstOrDefault(e => e.Owner == realObject.AcId);
    }

    public bool HasCriticalErrors { get; set; }
}
