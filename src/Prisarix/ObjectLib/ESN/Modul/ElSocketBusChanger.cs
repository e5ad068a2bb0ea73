/*
 * Applies a socket catalogue entry to a drawing socket: it stores the entry's DbId, grows or
 * shrinks the socket's section children to the entry's part count, then renumbers them.
 */
using Prisarix.Acad.Net;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Modul;

internal sealed class ElSocketBusChanger : ElBusChanger<ElSocket>
{
    public ElSocketBusChanger(ElSocket obj)
        : base(obj)
    {
    }

    /// <summary>
    /// Every object is accepted here; Change quietly ignores anything that is not a DbElSocket.
    /// </summary>
    public override bool IsSuitable(object dbObject)
    {
        return true;
    }

    public override void Change(object dbObject)
    {
        if (!(dbObject is DbElSocket dbElSocket))
        {
            return;
        }

        base.Instance.DbId = dbElSocket.DbId;
        var children = base.Instance.GetChildren<ElSocketSection>();
        if (dbElSocket.SocketPartCount > children.Count)
        {
            // Example: two sections and a part count of 4 give two new sections, each made by the
            // net's object factory on the socket's paper id.
            int missingCount = dbElSocket.SocketPartCount - children.Count;
            for (int i = 0; i < missingCount; i++)
            {
                ElSocketSection newChild = ((AcadNetNode)base.Instance).Net.ObjectFactory.CreateDo(typeof(ElSocketSection), base.Instance.AcId.paperId) as ElSocketSection;
                base.Instance.AddChild(newChild);
            }
        }
        else if (dbElSocket.SocketPartCount < children.Count)
        {
            int surplusCount = children.Count - dbElSocket.SocketPartCount;
            for (int j = 0; j < surplusCount; j++)
            {
                base.Instance.RemoveChild(children[children.Count - j - 1]);
            }
        }

        base.Instance.RenumberSections();
    }
}
