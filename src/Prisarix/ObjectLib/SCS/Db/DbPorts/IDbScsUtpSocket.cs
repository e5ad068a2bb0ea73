using Prisarix.ObjectLib.SCS.Db.Enums;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts;

/// <summary>
/// Gives sockets a settable UTP socket type.
/// </summary>
public interface IDbScsUtpSocket
{
   public ScsUtpSocketTypeEnum UtpSocketType { get; set; }
}
