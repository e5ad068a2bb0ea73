/*
 * Declares read-only access to a database pipe, its key, its diameter and its length.
 */
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IHasDbPipe
    {
        DbPipe DbPipe { get; }

        int DbKey { get; }

        double Diameter { get; }

        double Length { get; }
    }
}
