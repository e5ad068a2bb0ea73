/*
 * Attaches, refreshes and deletes text notes tied to plan sign objects through the attribute
 * manager. Notes it creates carry the Pattern data type. Refresh and Sweep act only on notes whose
 * type reads back as that pattern, while Remove deletes every note on a node. Add places the note
 * diagonally off the sign pose and hands it to the layer service. Sweep loads a paper's bank and
 * deletes own notes for which the graph iterator reports no nodes.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Примечания-подписи обозначений плана. Свои примечания отличаются паттерном
/// <see cref="Pattern"/>: чужая подпись не трогается; свои примечания без объекта
/// удаляются при очистке листа.
/// </summary>
[Prisarix.Utils.Component(typeof(IPlanSignNotes))]
public sealed class PlanSignNotes : IPlanSignNotes
{
    /// <summary>Паттерн подписи обозначения.</summary>
    public const string Pattern = "PlanSignLabel";

    /// <summary>Зазор подписи от габарита обозначения, мм.</summary>
    private const double OffsetMm = 3.5;

    private readonly IWoAttributeManager _attributes;
    private readonly INoteService       _notes;
    private readonly IPlanLayers        _layers;
    private readonly IWoBankCollection  _bank;

    /// <summary>Создает службу примечаний плана.</summary>
    public PlanSignNotes(IWoAttributeManager attributes, INoteService notes,
                         IPlanLayers layers, IWoBankCollection bank)
    {
        // All four services are required, so a missing one fails at construction rather than at
        // first use.
        Guard.ThrowIf.Argument.IsNull(attributes);
        Guard.ThrowIf.Argument.IsNull(notes);
        Guard.ThrowIf.Argument.IsNull(layers);
        Guard.ThrowIf.Argument.IsNull(bank);
        _attributes = attributes;
        _notes      = notes;
        _layers     = layers;
        _bank       = bank;
    }

    /// <inheritdoc />
    public void Add(PlanSignNode sign, double paperScale)
    {
        Guard.ThrowIf.Argument.IsNull(sign);
        var lines = sign.Lines;
        // A sign whose lines are all null or empty gets no note; an empty Lines also passes All
        // and returns here.
        if (lines.All(string.IsNullOrEmpty))
            return;
        var pose = sign.Pose;
        // The offset is the sign reach plus the 3.5 mm gap scaled to paper: reach 10 and
        // paperScale 100 give 10 + 350 = 360, added to both X and Y of the pose.
        var at   = sign.Reach + OffsetMm * paperScale;
        var id   = _attributes.AddNoteToObject(
            sign.AcId,
            TypeOf(lines),
            Pattern,
            0,
            lines.ToArray(),
            new Prisarix.Utils.Point3d.Point3d(pose.X + at, pose.Y + at, 0),
            _notes.NoteShift);
        // The note is created even when the id is null or does not open as IAcadNode; it is then
        // just not handed to the layer service.
        if (!id.IsNull && sign.Net.OpenObject(id) is IAcadNode note)
            _layers.PutNote(note);
    }

    /// <inheritdoc />
    public void Refresh(PlanSignNode sign)
    {
        Guard.ThrowIf.Argument.IsNull(sign);
        var lines = sign.Lines;
        // NotesOf yields an empty array when the attribute query fails, so the loop then does
        // nothing.
        foreach (var id in NotesOf(sign))
        {
            // Notes with another pattern keep their text unchanged.
            if (IsOwn(id))
                _attributes.RefreshText(id, TypeOf(lines), lines.ToArray());
        }
    }

    /// <inheritdoc />
    public void Remove(IAcadNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // No IsOwn check here: every note attached to the node is deleted, whatever its pattern.
        foreach (var id in NotesOf(node))
            Delete(node.Net, id);
    }

    /// <inheritdoc />
    public void Sweep(IAcadNet net, int paperId)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // The paper bank is loaded before its collection is queried; if that query fails, nothing
        // is swept.
        _bank.LoadPaperBank(paperId);
        if (_bank.GetPaperColl(out var ids, 5, paperId)
            != Prisarix.Acad.ErrCode.Success)
            return;
        GlobalId[] nodes = null!;
        foreach (var id in ids)
        {
            if (!IsOwn(id))
                continue;
            // A note is deleted only when the node query succeeds and returns zero nodes; a failed
            // query keeps it.
            if (net.WoHlGraphIterator.GetNodes(out nodes, id)
                == Prisarix.Acad.ErrCode.Success && nodes.Length == 0)
                Delete(net, id);
        }
    }

    // private //-------------------------------------------------------------------------

    private static int TypeOf(System.Collections.Immutable.ImmutableArray<string> lines)
        => lines.Length > 1 ? 2 : 1;

    private GlobalId[] NotesOf(IAcadObject node)
        => _attributes.GetObjectNotes(node.AcId, out var ids)
           == Prisarix.Acad.ErrCode.Success
            ? ids
            : Array.Empty<GlobalId>();

    /// <summary>
    /// A note counts as own only if its data type can be read and equals Pattern; a read failure
    /// counts as foreign.
    /// </summary>
    private bool IsOwn(GlobalId note)
        => _attributes.GetNoteDataType(note, out var pattern, out _)
           == Prisarix.Acad.ErrCode.Success
           && pattern == Pattern;

    private static void Delete(IAcadNet net, GlobalId note)
    {
        // Ids that do not open or whose object is no longer alive are skipped, so a note already
        // removed elsewhere is ignored.
        if (net.OpenObject(note) is { IsObjectAlive: true } obj)
            obj.Delete();
    }
}
