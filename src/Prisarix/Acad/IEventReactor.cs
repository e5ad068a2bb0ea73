/*
 * Receives notifications about objects: moves, contour grips, needed updates, copies, erasures,
 * line splits and unions, orientation changes, undo ends, and links to a target connection point.
 * The bool members answer whether a split, a union or a shouldRotateUgo rotation may happen. The
 * jig members take picked points during interactive drawing and return the next points through out
 * parameters.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IEventReactor
{
    ErrCode objectMoved(GlobalId[] objIds);
    ErrCode ObjectContourGriped(GlobalId[] objIds);
    ErrCode objectNeedUpdate(GlobalId[] objIds);
    ErrCode woCopied(GlobalId[] objIds);
    ErrCode woErased(GlobalId[] objIds, bool[] eraseFlags);
    bool canLineSplit(GlobalId lnId);
    ErrCode lineSplited(GlobalId fPart, GlobalId sPart, GlobalId oldId);
    bool canUnite(GlobalId fLnId, GlobalId sLnId, int fCpInd, int sCpInd);
    ErrCode lineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId);
    ErrCode lineOrientationChanged(GlobalId lineId);
    bool shouldRotateUgo(GlobalId ObjId);
    ErrCode undoEnded();
    ErrCode linkedToTargedObject(GlobalId targedId, int targedCpIndex);
    ErrCode connJigInputNextVertex(Point3d nextPnt, out Point3d[] nextPnts, bool traceFromObject, bool isFinal1);
    ErrCode elemJigInputNextVertex(Point3d mousePointerPos, out Point3d jigPos, double wallOffset);
    ErrCode connJigInputNextVertexCompleted(Point3d pickedPoint);
    ErrCode connJigBegin();
}
