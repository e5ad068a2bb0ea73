/*
 * Exposes the mutable state shared by one height-update run through IUpdateHeightContext. The
 * wrapped Data record holds the offset and selection set, both fixed at creation, plus a target
 * object the caller reassigns for each object and a move mode that persists between objects once
 * chosen.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

internal sealed class UpdateHeightContext : IUpdateHeightContext
{
    private readonly Data _data;

    public UpdateHeightContext(Data data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        _data = data;
    }

    #region IUpdateHeightContext

    /// <inheritdoc />
    public IAcadObject TargetObject
    {
        get
        {
            // Reading the target before the caller has assigned one fails the invariant guard.
            Guard.ThrowIf.Invariant.Failed(_data.TargetObject != null, "_data.TargetObject is not null");
            return _data.TargetObject;
        }
        set => _data.TargetObject = value;
    }

    /// <inheritdoc />
    public IReadOnlyDictionary<GlobalId, IAcadObject> SelectionSet
    {
        get
        {
            Guard.ThrowIf.Invariant.Failed(_data.SelectionSet != null, "_data.TargetObject is not null");
            return _data.SelectionSet;
        }
    }

    /// <inheritdoc />
    public double Offset => _data.Offset;

    /// <inheritdoc />
    public TraceMoveMode CurrentTraceMoveMode
    {
        // Writable so that a mode chosen while processing one trace is reused for every later
        // object in the same run.
        get => _data.TraceMoveMode;
        set => _data.TraceMoveMode = value;
    }

    #endregion

    /// <summary>
    /// Offset and SelectionSet can be set only at initialization. TargetObject and TraceMoveMode
    /// stay settable inside the assembly.
    /// </summary>
    internal sealed record Data
    {
        public IAcadObject TargetObject { get; internal set; }
        public IReadOnlyDictionary<GlobalId, IAcadObject> SelectionSet { get; internal init; }
        public double Offset { get; internal init; }
        public TraceMoveMode TraceMoveMode { get; internal set; }
    }
}
