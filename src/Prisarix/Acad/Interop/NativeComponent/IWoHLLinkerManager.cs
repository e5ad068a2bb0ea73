/*
 * Declares native link operations on scheme objects addressed by GlobalId: joining two objects at
 * given point indices, linking into a connector at a position and segment, and attaching objects
 * to graph nodes or detaching them.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent {
    [NativeComponent]
    public interface IWoHLLinkerManager : IWlAppModuleComponent {
        ErrCode MakeLink(GlobalId arrId, int cpArr, GlobalId tarId, int cpTar);
        ErrCode MakeIncutLink(GlobalId connId, [Ref]Point3d pos, [Ref]int segId, GlobalId arrId, int arrTar);
        ErrCode LinkToNode(GlobalId nodeId, GlobalId objId, int cpInd);
        ErrCode UnlinkFromNode(GlobalId nodeId, GlobalId objId, int cpInd);
        ErrCode UnlinkObject(GlobalId objId);
        ErrCode UnlinkObjectNode(GlobalId objId, int cpId);
    }
}
