/*
 * Default-data step for a new riser: it finds the floor contour at the riser's area position and
 * sets the upper height to that floor's height. With no contour it does nothing, and the height
 * setter still rejects a value below the lower end.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Piping.Common.Base;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
    [Component]
    internal sealed class TbStandPipeDefaultHeightSetter : IDefaultDataSetterT<TbStandPipe>
    {
        public void SetupObject(TbStandPipe objToSetup)
        {
            var floorContour = objToSetup.Net.ModelAreaData.GetAreaForPoint<TbFloorContour>(objToSetup.AreaPosition, objToSetup.AcId.paperId);
            if (floorContour == null)
            {
                return;
            }

            objToSetup.PipeHeightUp = floorContour.FloorHeight;

        }
    }
}
