/*
 * Lets an object report its ScsPortPourposeEnum value through a single read-only property.
 */
using Prisarix.ObjectLib.SCS.Db.DbPorts;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;



public interface IPortPourposeProvider
{
    ScsPortPourposeEnum PortPourpose { get; } 
}
