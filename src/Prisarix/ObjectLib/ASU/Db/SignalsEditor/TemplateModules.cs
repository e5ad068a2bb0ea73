using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Adds modules to a draft of a node template: hung on a free slot of a controller, or standing on their own.
/// </summary>
public sealed class TemplateModules
{
    private readonly TemplateDraft _draft;

    /// <summary>The modules of the draft <paramref name="draft"/>.</summary>
    public TemplateModules(TemplateDraft draft)
    {
        Guard.ThrowIf.Argument.IsNull(draft);
        _draft = draft;
    }

    /// <summary>
    /// Hangs a module of the catalog device <paramref name="device"/> on the first free slot of the controller
    /// <paramref name="host"/> that takes it; null when the controller takes no such module or has no free slot.
    /// </summary>
    public DbAsuNodeTemplateModule? AddModule(DbAsuNodeTemplateController host, DbOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(host);
        Guard.ThrowIf.Argument.IsNull(device);
        var layout = _draft.Layout.Controllers.FirstOrDefault(controller => controller.Unit.UnitId == host.UnitId);
        var module = new DbAsuNodeTemplateModule { CatalogDevice = device, UnitId = _draft.NextUnitId() };
        var slot = layout?.PortsFor(device, module).FirstOrDefault();
        if (slot is null)
            return null;
        module.HostUnitId = host.UnitId;
        module.HostPortId = slot.TrainId;
        _draft.Add(module);
        return module;
    }

    /// <summary>
    /// Adds a module of the catalog device <paramref name="device"/> standing on its own; null when the device is no
    /// module that may stand on its own.
    /// </summary>
    public DbAsuNodeTemplateModule? AddStanding(DbOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        if (!CabinetKind.Instance.TakesModule(device))
            return null;
        var module = new DbAsuNodeTemplateModule { CatalogDevice = device, UnitId = _draft.NextUnitId() };
        _draft.Add(module);
        return module;
    }
}
