/*
 * Routes structure-compose requests (add, erase, move up, move down) to the first injected
 * IComposeDevice whose IsSupportingObject accepts the object. Initialize attaches the handlers to
 * StructureComposeManager, and each handler unwraps an ObjectArg and calls the matching public
 * method. When no composer matches, add and delete do nothing and delete returns false. Up and
 * down fall back to ComposeBase's reordering within the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.StructureCompose;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.CAE.Composer;

[Component]
public sealed class CaeComposeService : CwComponent, ICaeComposeService
{
    /// <summary>
    /// The order of this sequence matters, because only the first composer that reports support
    /// handles an object.
    /// </summary>
    private readonly IEnumerable<IComposeDevice> _composeDevices;

    public CaeComposeService(IEnumerable<IComposeDevice> composeDevices)
    {
        _composeDevices = composeDevices;
    }

    private void SetupEvents()
    {
        StructureComposeManager.AddItem += AddDevice;
        StructureComposeManager.EraseItem += RemoveDevice;
        StructureComposeManager.UpItem += UpItem;
        StructureComposeManager.DownItem += DownItem;
    }

    public override void Initialize()
    {
        // Handlers are attached only here, so events are not routed until Initialize has run.
        SetupEvents();
    }

    private void AddDevice(object sender, EventArgs args)
    {
        // Arguments of any other type are ignored. An ArgObject that is not an IAcadObject becomes
        // null, and the public overload then drops it.
        if (args is not ObjectArg objectArg)
        {
            return;
        }

        IAcadObject? obj = objectArg.ArgObject as IAcadObject;

        AddDevice(obj);
    }

    public void AddDevice(IAcadObject? objParent)
    {
        if (objParent == null)
        {
            return;
        }

        IComposeDevice? composer = GetSupportingComposer(objParent);

        composer?.AddDevice(objParent);
    }
        
    private IEnumerable<IComposeDevice> GetSupportingComposers(IAcadObject supportingObject) =>
        _composeDevices.WhereNotNull().Where(c => c.IsSupportingObject(supportingObject));

    private void RemoveDevice([NotNull] object sender, ObjectArg objArg)
    {
        bool done   = DeleteDevice(objArg.ArgObject as IAcadObject);
        // Handled is only set to true, never cleared. If an earlier handler marked the event
        // handled, it stays handled even when no composer deletes anything.
        objArg.Handled   = done || objArg.Handled;
    }

    public bool DeleteDevice(IAcadObject? objParent)
    {
        if (objParent == null)
        {
            return false;
        }
            
        IComposeDevice? composer = GetSupportingComposer(objParent);
            
        bool result = false;

        if (composer != null)
        {
            // The composer's own answer is returned, so a composer that does not override
            // DeleteDevice reports false.
            result = composer.DeleteDevice(objParent);
        }

        return result;
    }

    private void UpItem(object sender, EventArgs args)
    {
        if (args is not ObjectArg objectArg)
        {
            return;
        }

        IAcadObject? obj = objectArg.ArgObject as IAcadObject;

        UpItem(obj);
    }

    public void UpItem(IAcadObject? acadObject)
    {
        if (acadObject == null)
        {
            return;
        }

        IComposeDevice? composer = GetSupportingComposer(acadObject);

        if (composer != null)
        {
            composer.UpItem(acadObject);
        }
        else
        {
            // With no matching composer, the object is moved within its parent. If it has no
            // parent, nothing happens.
            ComposeBase.MoveItemUp(acadObject);
        }
    }

    private IComposeDevice? GetSupportingComposer(IAcadObject acadObject)
    {
        return GetSupportingComposers(acadObject).FirstOrDefault();
    }

    private void DownItem(object sender, EventArgs args)
    {
        if (args is not ObjectArg objectArg)
        {
            return;
        }

        IAcadObject? obj = objectArg.ArgObject as IAcadObject;

        DownItem(obj);
    }

    public void DownItem(IAcadObject? acadObject)
    {
        if (acadObject == null)
        {
            return;
        }

        // This is the same lookup as GetSupportingComposer, written inline.
        IComposeDevice? composer = GetSupportingComposers(acadObject).FirstOrDefault();

        if (composer != null)
        {
            composer.DownItem(acadObject);
        }
        else
        {
            ComposeBase.MoveItemDown(acadObject);
        }
    }
}
