/*
 * Exposes a lamp socle type, shared by the lighting and lamp contracts.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface ISocleProvider
    {
        ElLampSocleEnum Socle { get; }
    }
}
