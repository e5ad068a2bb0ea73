/*
 * Gives an OPS bus net access to its single root point.
 */
namespace Prisarix.OPS.Interfaces.BusNet;

public interface IOpsBusNet
{
    IBusMainPointItem RootItem { get; }
}
