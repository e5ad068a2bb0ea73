/*
 * Base for pipe holders that gives a key of -1 when the pipe has no positive id and falls back to
 * the default diameter when none is set.
 */
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes;

public abstract class HasDbPipe : IHasDbPipe
{
    public abstract DbPipe DbPipe { get; }
    public abstract double Length { get; set; }
    public int DbKey => DbPipe.DbId > 0 ? DbPipe.DbId : -1;
    public double Diameter => DbPipe.Diameter > 0 ? DbPipe.Diameter : DbPipe.DefaultDiameter;
}
