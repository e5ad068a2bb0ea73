/*
 * Wraps a bus net around its root main point item; the constructor rejects a null root, and the
 * root cannot be replaced afterwards.
 */
using Guard;
using Prisarix.OPS.Interfaces.BusNet;

namespace Prisarix.OPS.BusBuilder;

/// <summary>
/// Сеть магистрали
/// </summary>
public sealed class OpsBusNet : IOpsBusNet
{
    /// <inheritdoc/>
    public OpsBusNet(IBusMainPointItem rootItem)
    {
        ThrowIf.Argument.IsNull(rootItem, nameof(rootItem));

        RootItem = rootItem;
    }

    /// <inheritdoc/>
    public IBusMainPointItem RootItem { get; }
}
