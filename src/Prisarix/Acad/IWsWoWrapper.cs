/*
 * A disposable worker that WorkWith binds to one object by global id. Create makes a new object
 * from a type, class, deposit, view and owner, and Delete removes an object. The worker has Open
 * and Close calls, draws, and gives vertices and a paper id. It also exposes the data and the
 * per-kind interfaces that IObjectData repeats.
 */
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.Acad;

public interface IWsWoWrapper : IWoWorker, IDisposable
{
    GlobalId GlbId { get; }
    ObjectId ObjId { get; }

    int GetPaperId();
    ErrCode WorkWith(GlobalId id);

    ErrCode Open();
    ErrCode Close();

    ErrCode Create(WiseObjectType type, ClassType classType, int depId, ObjectId viewId, ObjectId ownerId);

    ErrCode Delete(GlobalId id);
    ErrCode Delete();

    ErrCode Draw(ObjectId id);
    Point3d[] GetVertexArray();

    void Free();

    IDsData DsData { get; }

    IWoCadElement WoElement { get; }
    IWoCadConnector WoConnector { get; }
    IWoCadDrawContext WoCadDraw { get; }
    IWoCadContour WoContour { get; }
    IWoCadTextNote WoTextNote { get; }
    IWoCadConnection WoLinks { get; }
    IWoCadComplex WoComplex { get; }
    IWoCadTextElement WoTextElement { get; }
    IWoCadBlockElement WoBlockElement { get; }
    IWoCadDotField WoDotField { get; }
}
