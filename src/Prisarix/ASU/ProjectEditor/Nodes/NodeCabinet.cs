/*
 * Lets a property editor show and change the cabinet of a node (ForControllers) or of a device
 * (ForDevice) as a string picked from a list. The two factory methods differ only in the pair of
 * delegates they pass. One delegate reads the current cabinet and the other stores a new one, so
 * Position, Choices and MoveTo are shared. MoveTo maps the chosen string back to a cabinet or to
 * the black-box name. The change is handed to the cable question and runs inside the model's
 * Attempt before the delegate is called.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Шкаф комплекса или устройства: список выбора состоит из условного имени и позиций шкафов проекта.
/// Оба варианта разнятся только тем, откуда шкаф берется и куда кладется.
/// </summary>
internal sealed class NodeCabinet
{
    private readonly AsuProjectModel _model;
    private readonly CableQuestion _cables;
    /// <summary>
    /// Reads the cabinet the item is in now; null means none, which Position shows as the black-box
    /// name.
    /// </summary>
    private readonly Func<DbAsuCabinet?> _standing;
    private readonly Func<DbAsuCabinet, bool> _put;

    private NodeCabinet(
        AsuProjectModel model,
        ICableDialogs dialogs,
        Func<DbAsuCabinet?> standing,
        Func<DbAsuCabinet, bool> put)
    {
        _model = model;
        _cables = new CableQuestion(model, dialogs);
        _standing = standing;
        _put = put;
    }

    /// <summary>
    /// Re-evaluated on every read through the delegate, so it always reflects the model rather than
    /// a cached value.
    /// </summary>
    public string Position => _standing()?.Position ?? BlackBoxName.Text;

    /// <summary>
    /// The black-box name always comes first, followed by every cabinet position in the order All()
    /// returns them.
    /// </summary>
    public ImmutableArray<string> Choices =>
        [BlackBoxName.Text, ..
            _model.Cabinets.All().Select(cabinet => cabinet.Position)];

    public static NodeCabinet ForControllers(
        AsuProjectModel model, DbAsuNodeInstance node, ICableDialogs dialogs)
    {
        ArgumentNullException.ThrowIfNull(model);
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(dialogs);
        return new NodeCabinet(model, dialogs,
            standing: () => model.Cabinets.Holding(node),
            put: cabinet => model.Cabinets.Place(node, cabinet));
    }

    public static NodeCabinet ForDevice(
        AsuProjectModel model, DbAsuNodeInstance device, ICableDialogs dialogs)
    {
        ArgumentNullException.ThrowIfNull(model);
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(dialogs);
        // The key is built on each read of Position; OwnUnit must be a DbAsuNodeTemplateUnit, or
        // the cast throws InvalidCastException.
        return new NodeCabinet(model, dialogs,
            standing: () =>
                model.Cabinets.Layout().MountedIn(new DeviceKey(device.DbId, ((DbAsuNodeTemplateUnit)device.OwnUnit).UnitId))?.Cabinet,
            put: cabinet => model.Cabinets.Mount(device, cabinet));
    }

    public void MoveTo(string position)
    {
        ArgumentNullException.ThrowIfNull(position);
        if (BlackBoxName.Matches(position))
        {
            Put(null);
            return;
        }

        // Ordinal, case-sensitive match; if two cabinets share a position, the first one returned
        // wins, and an unknown string changes nothing.
        var cabinet = _model.Cabinets.All().FirstOrDefault(cabinet => string.Equals(
            cabinet.Position, position, StringComparison.Ordinal));
        if (cabinet != null)
            Put(cabinet);
    }

    /// <summary>
    /// For the black-box choice the null is passed on to Place or Mount. The placement call goes to
    /// _model.Attempt, and that call goes to the cable question's AskOf.
    /// </summary>
    private void Put(DbAsuCabinet? cabinet) =>
        _cables.AskOf(() => _model.Attempt(() => _put(cabinet!)));
}
