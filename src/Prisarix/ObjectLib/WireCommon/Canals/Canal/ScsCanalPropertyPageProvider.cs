/*
 * Opens the canal property page for the canals in the current CAD selection and saves them
 * afterwards. Canals are gathered recursively from the selected objects, skipping any whose parent
 * is a vertical trace segment. The form is shown modally in a loop, so the show-on-plan menu
 * command can hide it and have it reopened. Each time it turns Hidden, and once more after it
 * closes, every canal is saved and the views of their distinct containing nodes are refreshed.
 */
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
using Prisarix.Platform.FormExtension;
using Prisarix.Settings;
using WindowVisibility = System.Windows.Visibility;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  [Component]
  public sealed class ScsCanalPropertyPageProvider : IScsCanalPropertyPageProvider
  {
    private readonly ICadOpenService _cadOpenService;
    private readonly IDialogStack _dialogStack;
    private readonly IScsCanalPropertyPageTreeManager _treeManager;
    private readonly ISettingsService _settingsService;
    private readonly ICadShowOnPlanService _cadShowOnPlanService;

    public ScsCanalPropertyPageProvider(
      ICadOpenService cadOpenService,
      IDialogStack dialogStack,
      IScsCanalPropertyPageTreeManager treeManager,
      ISettingsService settingsService,
      ICadShowOnPlanService cadShowOnPlanService)
    {
      Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService);
      Guard.ThrowIf.Argument.IsNull(settingsService);
      Guard.ThrowIf.Argument.IsNull(treeManager);
      Guard.ThrowIf.Argument.IsNull(dialogStack);
      Guard.ThrowIf.Argument.IsNull(cadOpenService);
      _cadOpenService = cadOpenService;
      _dialogStack = dialogStack;
      _treeManager = treeManager;
      _settingsService = settingsService;
      _cadShowOnPlanService = cadShowOnPlanService;
    }

    public void ShowPropertyPage()
    {
      object[] canals = GetCanals();
      // With no canals, nothing is opened or saved.
      if (canals.Length == 0)
      {
        return;
      }
      ShowPropertyPage(canals);
      UpdateAndSave(canals);
    }

    private object[] GetCanals()
      => _cadOpenService
      .GetSelectedOrSelectObjects()
      .SelectMany(o => o.GetChildrenRecursively<IScsCanal>())
      .Where(canal => canal.ParentObject is not IScsVerticalWireTraceSegment)
      .OfType<object>()
      .ToArray();
    private void ShowPropertyPage(object[] canals)
    {
      UppFormMulti propertyPage =
        new(_treeManager, WireCommonLocalizationDictionary.ScsPropertyPage.GetLocalizedString());
      // Saving on Hidden, not only on close, writes edits made before the form was hidden to the
      // drawing.
      propertyPage.IsVisibleChanged += (_, _) =>
      {
        if (propertyPage.Visibility == WindowVisibility.Hidden)
        {
          UpdateAndSave(canals);
        }
      };
      propertyPage.SetContextMenuManager(
        new CanalPropertyPageContextMenuManager(
          propertyPage,
          _settingsService,
          _cadShowOnPlanService,
          _treeManager));

      propertyPage.SelectObjects<ObjectTypeDescriptor>(canals);
      // ReOpenWindow is cleared before each showing. Only a command that sets it back to true,
      // such as show-on-plan after a view that was not cancelled, makes the loop show the form
      // again.
      do
      {
        propertyPage.ReOpenWindow = false;
        propertyPage.ShowDialogOnOwner(_dialogStack);
      } while (propertyPage.ReOpenWindow);
      propertyPage.Close();
    }
    /// <summary>
    /// Objects that are not CAD objects are skipped. Distinct makes a node shared by several canals
    /// update its view only once.
    /// </summary>
    private void UpdateAndSave(IReadOnlyList<object> canals)
    {
      List<AcadNode> nodes = new(canals.Count);
      foreach (object currentObject in canals)
      {
        if (currentObject is IAcadObject cadObject)
        {
          cadObject.Save();
          if (cadObject.GetParent<AcadNode>() is AcadNode newNode)
          {
            nodes.Add(newNode);
          }
        }
      }
      foreach (AcadNode node in nodes.Distinct())
      {
        node.UpdateView(false);
      }
    }
  }
}
