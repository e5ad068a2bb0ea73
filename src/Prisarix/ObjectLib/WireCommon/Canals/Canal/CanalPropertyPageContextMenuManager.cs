/*
 * Builds the right-click menu for a property page that shows several canals at once. GetMenuItems
 * finds the root ancestor of each selected canal and offers a show-on-plan command for those
 * roots, plus a link-to-database command when the page is editable. Show-on-plan hides the form
 * and asks for it to be reopened unless the plan view was cancelled. Link-to-database lets the
 * user pick a mount system, applies it to each selected canal's segment, then rebuilds those tree
 * nodes through the shared tree manager.
 */
using Prisarix.Extensions;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using DataImages = Prisarix.Data.Images;
using Prisarix.Acad;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.SCS;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.PropertyGrid;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Settings;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  public sealed class CanalPropertyPageContextMenuManager : IContextMenuManager
  {
    private readonly IMultiPropertyPage _propertyPageForm;
    private readonly ISettingsService _settingsService;
    private readonly ICadShowOnPlanService _cadShowOnPlanService;
    private readonly IScsCanalPropertyPageTreeManager _treeManager;

    public CanalPropertyPageContextMenuManager(
      IMultiPropertyPage propertyPageForm,
      ISettingsService settingsService,
      ICadShowOnPlanService cadShowOnPlanService,
      IScsCanalPropertyPageTreeManager treeManager)
    {
      Guard.ThrowIf.Argument.IsNull(treeManager);
      Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService);
      Guard.ThrowIf.Argument.IsNull(settingsService);
      Guard.ThrowIf.Argument.IsNull(propertyPageForm);
      _propertyPageForm = propertyPageForm;
      _settingsService = settingsService;
      _cadShowOnPlanService = cadShowOnPlanService;
      _treeManager = treeManager;
    }

    public List<ContextMenuCommandItem>? GetMenuItems(
      bool isReadOnly,
      IReadOnlyCollection<IItem> selectedItems)
    {
      Guard.ThrowIf.Argument.IsNull(selectedItems);
      // A set is used so that several canals sharing one root give a single entry. If no canal is
      // selected, null is returned instead of an empty list.
      HashSet<IAcadObject> topParents = GetTopParents(selectedItems);
      if (topParents.IsEmpty())
      {
        return null;
      }
      List<ContextMenuCommandItem> menuItems = new()
      {
        ShowOnPlanCommand(topParents)
      };
      if (!isReadOnly)
      {
        menuItems.Add(LinkToDbCommand());
      }
      return menuItems;
    }

    private HashSet<IAcadObject> GetTopParents(IReadOnlyCollection<IItem> selectedItems)
    {
      HashSet<IAcadObject> topParents = new();
      foreach (IMultiPropertyGridItem multiPropertyItem in selectedItems.OfType<IMultiPropertyGridItem>())
      {
        foreach (IScsCanal canal in multiPropertyItem.GetObjects().OfType<IScsCanal>())
        {
          topParents.Add(GetTopObject(canal));
        }
      }
      return topParents;
    }
    /// <summary>
    /// Follows ParentObject links until one is null. For a chain A → B → C where C has no parent,
    /// the result is C.
    /// </summary>
    private IAcadObject GetTopObject(IAcadObject current)
    {
      while (true)
      {
        IAcadObject? parent = current.ParentObject;
        if (parent == null)
        {
          return current;
        }
        else
        {
          current = parent;
        }
      }
    }

    /// <summary>
    /// The roots are captured when the menu is built. args.Items is only checked for null when the
    /// command runs.
    /// </summary>
    private ContextMenuCommandItem ShowOnPlanCommand(IEnumerable<IAcadObject> canals)
    {
      return new(
        "_showOnPlan",
        CaeProjectLocalizationDictionary.ShowOnPlan.GetLocalizedString(),
        Images.MenuShow,
        args =>
        {
          Guard.ThrowIf.Argument.IsNull(args);
          Guard.ThrowIf.Field.IsNull(args.Items);
          // Hiding the form lets the drawing be seen. Setting ReOpenWindow makes the do/while loop
          // in ScsCanalPropertyPageProvider.ShowPropertyPage show the form again.
          _propertyPageForm.Hide();
          // The roots are highlighted by their CAD ids in the Result colour from settings. On
          // Cancel, ReOpenWindow stays false, so the loop ends.
          if (_cadShowOnPlanService.ShowObjects(
            canals.Select(c => c.AcId).ToList(),
            new()
            {
              Color = _settingsService.GetColor(ColorTypes.Result),
            }) != ErrCode.Cancel)
          {
            _propertyPageForm.ReOpenWindow = true;
          }
        }
      );
    }
    /// <summary>
    /// Nothing changes unless three things hold: a selected canal has a segment parent, a
    /// mount-system data source is active, and the user's pick is a DbCanalMountSystem.
    /// </summary>
    private ContextMenuCommandItem LinkToDbCommand()
    {
      return new(
        "_updateDbLink",
        PlatformLocalizationDictionary.LinkToDb,
        DataImages.MenuAdd,
        args =>
        {
          Guard.ThrowIf.Argument.IsNull(args);
          Guard.ThrowIf.Field.IsNull(args.Items);
          if (!TryGetFirstParent(args.Items, out IScsWireTraceSegment? firstParent))
          {
            return;
          }
          IDataSource? dataSource = AddIn.GetActiveSource(typeof(DbCanalMountSystem));
          if (dataSource == null)
          {
            return;
          }
          IDataObject? dataObject = GetDataObject(firstParent, dataSource);
          if (dataObject == null || dataObject.Object is not DbCanalMountSystem)
          {
            return;
          }
          SetDbLinkAndUpdateTree(args.Items, dataObject);
        });
    }
    /// <summary>
    /// Returns the parent of the first canal, in selection order, whose parent is a wire trace
    /// segment. Canals with any other parent are skipped.
    /// </summary>
    private static bool TryGetFirstParent(IEnumerable<IItem> items, [MaybeNullWhen(false)] out IScsWireTraceSegment parent)
    {
      foreach (IMultiPropertyGridItem multiPropertyItem in items.OfType<IMultiPropertyGridItem>())
      {
        foreach (IScsCanal canal in multiPropertyItem.GetObjects().OfType<IScsCanal>())
        {
          if (canal.ParentObject is IScsWireTraceSegment p)
          {
            parent = p;
            return true;
          }
        }
      }
      parent = null;
      return false;
    }
    /// <summary>
    /// When the segment's canal has a database reference, its type and id preselect the entry. The
    /// -1 default only arises when Canal is null, and then type is null too, so the second branch
    /// opens a picker limited to the three mount system types.
    /// </summary>
    private static IDataObject? GetDataObject(IScsWireTraceSegment firstParent, IDataSource dataSource)
    {
      int dbId = firstParent.Canal?.DbId ?? -1;
      Type? type = firstParent.Canal?.DbRef?.GetType();
      if (type != null)
      {
        return
            dataSource.UserSelect(
                [typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem)],
                type,
                dbId);
      }
      else
      {
        return
            dataSource.UserSelect(
                [typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem)]);
      }
    }

    /// <summary>
    /// For each canal under a segment, the chosen mount system is set on the segment using that
    /// canal's mount frequency. The old canal node is then removed from its tree root, and the
    /// segment's Canal, as read after the change, is added in its place.
    /// </summary>
    private void SetDbLinkAndUpdateTree(
      IEnumerable<IItem> items,
      IItemObject dataObject)
    {
      IItem? newFirstItem = null;
      foreach (IMultiPropertyGridItem multiPropertyItem in items.OfType<IMultiPropertyGridItem>())
      {
        // GetObjects is copied with ToList, so the loop does not depend on the tree changes made
        // inside it.
        foreach (IScsCanal canal in multiPropertyItem.GetObjects().ToList().OfType<IScsCanal>())
        {
          if (canal.ParentObject is not IScsWireTraceSegment parent)
          {
            continue;
          }
          double mountFreq = canal.MountFreq;
          // If LinkService is null, no mount system is set, but the tree nodes are still removed
          // and re-added.
          GroomingItem.LinkService?.SetMountSystem((DbCanalMountSystem)dataObject.Object, mountFreq, parent);
          IMultiPropertyGridItem root = GetRoot(multiPropertyItem);
          _treeManager.RemoveObject(canal, root);
          if (parent.Canal == null)
          {
            continue;
          }
          IItem newItem = _treeManager.AddObject(parent.Canal, root);
          // Only the first newly added node's parent is selected and expanded, so the view lands
          // on the first changed canal.
          if (newFirstItem == null)
          {
            newFirstItem = newItem;
            if (newFirstItem.Parent != null)
            {
              _propertyPageForm.SelectAndExpandItem(newFirstItem.Parent);
            }
          }
        }
      }
    }
    private static IMultiPropertyGridItem GetRoot(IMultiPropertyGridItem currentItem)
    {
      while (currentItem.Parent is IMultiPropertyGridItem parent)
      {
        currentItem = parent;
      }
      return currentItem;
    }
  }
}
