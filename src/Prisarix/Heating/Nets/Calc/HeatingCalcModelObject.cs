/*
 * Wraps one building-model object as a vertex of a heating calculation graph, holding parent and
 * child links, a section number and temperatures. The network's input and output are read once
 * when the vertex is built, and the owner node is opened in the input's net whenever it is needed.
 * Subclasses override the virtual hooks; the base class reports zero temperature loss and copies
 * nothing.
 */
namespace Prisarix.Heating.Nets.Calc {
  using System.Collections.Generic;
  using Acad;
  using Acad.BuildingModel;
  using Acad.Ifaces.Contours;
  using Guard;
  using IFaces;
  using Prisarix.Piping.Common.Ifaces;

  internal class HeatingCalcModelObject<T> : IHeatingCalcModelObject,ITemperatureLossObject,ILocalResistanceObject where T : IBuildingModelObject {
    public HeatingCalcModelObject(T modelObject, int cpInd, IHeatingCalcNetwork network) {
      // The network is checked before the model object, and both checks throw before any property
      // is assigned.
      ThrowIf.Argument.IsNull(network, nameof(network));
      ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));
      ModelObjectT = modelObject;
      BeginCpInd = cpInd;
      // Input and Output are read once here, so reassigning them on the network afterwards does
      // not reach an existing vertex.
      Input = network.Input;
      Output = network.Output;
    }

    protected IHeatingInput Input { get; }
    protected IHeatingOutput Output { get; }
    protected T ModelObjectT { get; }
    public IBuildingModelObject ModelObject => ModelObjectT;

    public virtual IBuildingModelObjectView GetModelObjectView(IAcadNet net) => ModelObject.ViewCreator?.ProvideView(net, ModelObject);
    /// <summary>
    /// The owner is opened through the net again on every read; the result is not cached.
    /// </summary>
    public IAcadObject RealNode => Input.Net.OpenObject(ModelObject.Owner);
    public List<IHeatingCalcModelObject> ChildrenVertices { get; } = new List<IHeatingCalcModelObject>();
    public List<IHeatingCalcModelObject> ParentsVertices { get; } = new List<IHeatingCalcModelObject>();
    public int Section { get; set; }
    /// <summary>
    /// Links both directions; because duplicates are checked only in this vertex's children, adding
    /// the same child twice leaves a single link each way.
    /// </summary>
    public void AddChild(IHeatingCalcModelObject vertex) {
      if(ChildrenVertices.Contains(vertex)) return;
      ChildrenVertices.Add(vertex);
      vertex.ParentsVertices.Add(this);
    }
    public virtual void CopyParamsToOwner() { }

    public int BeginCpInd { get; }
    /// <summary>
    /// Returns null when the owner node or its main owner is null, so callers must handle a missing
    /// contour.
    /// </summary>
    public TContour GetContour<TContour>() where TContour : class, IAreaContour => RealNode?.MainAcadNodeOwner?.GetContour<TContour>();
    public virtual void CopyParamsToView(IAcadNet net) { }
    public double InTemperature { get; set; }
    public double AirTemperature { get; set; }

    public virtual double CalcTemperatureLoss(double coolantFlow, double curTemperature) {
      return 0;
    }

    public virtual double LocalResistanceCoefficient
    {
      get
      {
        // The model object's own coefficient takes priority, then the owner node's, and 0 if
        // neither provides one.
        if (ModelObject is ILocalResistanceObject locRes)
        {
          return locRes.LocalResistanceCoefficient;
        }

        var res = Input.Net.OpenObject(ModelObject.Owner);
        if (res is ILocalResistanceObject resp2)
          return resp2.LocalResistanceCoefficient;

        return 0;
      }
    }
  }
}
