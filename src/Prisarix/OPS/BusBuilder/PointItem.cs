/*
 * Abstract base for bus point tree items. Subclasses assign the drawing object through the
 * protected MainObject setter and implement GetNextObject.
 */
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.ObjectLib.Core;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.BusBuilder
{
  public abstract class PointItem : ItemComposite, IPointItem
  {
    protected PointItem() {}

    public abstract object GetNextObject();
    public IAcadObject MainObject { get; protected set; }
  }

}
