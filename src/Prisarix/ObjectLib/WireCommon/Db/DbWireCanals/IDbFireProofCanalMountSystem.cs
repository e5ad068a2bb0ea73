/*
 * Exposes a canal mount system's fire-proof cable mode and its fire-proof cable systems as text.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    public interface IDbFireProofCanalMountSystem
    {
        FireProofCableMode FireProofCableMode { get; }
        string FireProofCableSystems { get; }
    }
}
