using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Муфта».
    /// </summary>
    [ItemSerializable]
    public class DbCcMsJoint : DbCcMsPart
    {
    }
}
