using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// What dropping signals on a device would do: the signals put on ports, those left over for want of room, and those
/// no port of the device fits.
/// </summary>
public sealed class DropPlan<S, H>
{
    /// <summary>The plan of the moves, the signals left over and the signals that fit no port.</summary>
    public DropPlan(ImmutableArray<DropMove<S, H>> moves, ImmutableArray<S> overflow, ImmutableArray<S> unfit)
    {
        Moves = moves;
        Overflow = overflow;
        Unfit = unfit;
    }

    /// <summary>The signals put on ports, in the order they are put.</summary>
    public ImmutableArray<DropMove<S, H>> Moves { get; }

    /// <summary>The signals that fit ports of the device, for which no room was left.</summary>
    public ImmutableArray<S> Overflow { get; }

    /// <summary>The signals that fit no port aimed at.</summary>
    public ImmutableArray<S> Unfit { get; }

    /// <summary>
    /// The plan of a drop on no device: nothing is put anywhere and each signal, once by its key
    /// <paramref name="keyOf"/>, fits nowhere.
    /// </summary>
    public static DropPlan<S, H> Nowhere<TKey>(ImmutableArray<S> signals, Func<S, TKey> keyOf)
    {
        Guard.ThrowIf.Argument.IsNull(keyOf);
        var seen = new HashSet<TKey>();
        return new DropPlan<S, H>(ImmutableArray<DropMove<S, H>>.Empty, ImmutableArray<S>.Empty,
            signals.Where(signal => seen.Add(keyOf(signal))).ToImmutableArray());
    }
}
