/*
 * Keeps panels in step with structure edits on shell distributors. Initialize subscribes to the
 * structure compose manager's add and erase events. When an ScsShellDistr is added, a panel is
 * created from the database, placed in the shell's last free cell, numbered, attached, marked if
 * markable and then reported to the object factory. When a panel is erased, it is detached from
 * its parent and the event is flagged as handled.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.StructureCompose;
using Prisarix.CAE.MarkService;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Utils;

namespace Prisarix.SCS;

[Component]
public sealed class ScsShellDistrComposeService : CwComponent
{
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly ICaeMarkableService _caeMarkableService;

    public ScsShellDistrComposeService(IWoObjectFactory woObjectFactory, ICaeMarkableService caeMarkableService)
    {
        _woObjectFactory = woObjectFactory;
        _caeMarkableService = caeMarkableService;
    }

    public override void Initialize()
    {
        // No structure edit is handled until Initialize has subscribed these handlers.
        StructureComposeManager.AddItem += AddDevice;
        StructureComposeManager.EraseItem += RemoveDevice;
    }

    private void AddDevice(object? sender, EventArgs args)
    {
        // Any added object that is not a shell distributor is ignored, including events whose args
        // are not ObjectArg.
        if ((args as ObjectArg)?.ArgObject is not IAcadObject acadObject || acadObject is not ScsShellDistr shellDistr)
        {
            return;
        }
        AddDeviceToShell(shellDistr);
    }

    private void AddDeviceToShell(ScsShellDistr shell)
    {
        // When creation does not yield an IScsPanel, the shell is left unchanged.
        if (shell.Net.ObjectFactory.CreateDoFromDb(typeof(IDbScsPanel), shell.AcId.paperId) is IScsPanel objForAdd)
        {
            // Load runs first, and the loaded panel's Name is then copied into DescriptionName.
            objForAdd.Load();
            objForAdd.DescriptionName = objForAdd.Name;
            // The slot is read from the shell before the panel becomes its child.
            objForAdd.SetSlotDirect(shell.LastFreeCellIndex);
            // Panel indices are 1-based and taken before AddChild as one past the highest index in
            // the shell, e.g. with panels 1 to 3 already in the shell the new one gets index 4.
            objForAdd.PanelIndex = shell.GetChildren<IScsPanel>().Select(p => p.PanelIndex).DefaultIfEmpty(0).Max() + 1;
            shell.AddChild(objForAdd);
            if (objForAdd.IsMarkablePanel)
            {
                // Marking happens after AddChild, once the panel sits in the shell.
                _caeMarkableService.MarkObject(objForAdd);
            }

            _woObjectFactory.CreatedObject(objForAdd);
        }
    }

    private void RemoveDevice(object? sender, ObjectArg objArg)
    {
        // Null args or a non-Acad object leave the event untouched.
        if ((objArg?.ArgObject as IAcadObject) is not { } removedAcadObject)
        {
            return;
        }
        if (removedAcadObject is IScsPanel)
        {
            // A panel without a parent is still flagged as handled.
            removedAcadObject.ParentObject?.RemoveChild(removedAcadObject);
            objArg.Handled = true;
        }
    }
}
