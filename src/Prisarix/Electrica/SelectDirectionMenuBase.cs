/*
 * Adds a property-grid button that closes the structure window and hands control to a subclass,
 * which then picks a direction in the drawing. The button is offered for a selection of at most
 * one object. The click sets the window to show again and makes SelectDirectionPoint run after it
 * closes. SelectDirection is the shared helper: it asks the user for a point and a height and
 * returns the offset from the object's mounting point, or Point3d.Invalid when picking cannot
 * proceed.
 */
using System.Collections.Generic;
using System.Windows;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.GUI.StructureCompose;
using Prisarix.CAE.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica
{
  public abstract class SelectDirectionMenuBase : IPropertyGridMenuProvider
  {
    protected abstract string Tooltip { get; }

    protected abstract string Text { get; }

    List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
    {
      List<PropertyGridButtonCommandItem> buttons = new List<PropertyGridButtonCommandItem>();
      // Two or more selected objects get no button; zero or one gets one.
      if (objs.Count > 1)
        return buttons;

      var btn = new PropertyGridButtonCommandItem
      {
        AutomationId = "choosePositionButton",
        Image = Images.BeenTool16,
        Text = Text,
        ToolTip = Tooltip
      };

      btn.Click += ChooseLightPositionButtonClick;
      buttons.Add(btn);


      return buttons;
    }

    private void ChooseLightPositionButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
    {
      // Clicks from any other window are ignored.
      if ((eventArgs.PropertyGrid as PropertyGridView)?.ParentForm is StructureComposeBaseWindow form == false)
        return;

      // Both properties are set before Close so the after-close action is in place when the window
      // closes.
      form.ShowAgain = true;
      form.OnAfterCloseAction = SelectDirectionPoint;
      form.Close();
    }

    protected abstract void SelectDirectionPoint(StructureComposeBaseWindow form);

    protected static Point3d SelectDirection(AcadVerticalTraceObject obj)
    {
      var idService = CwPlatform.ResolveNotNull<IAcadDBSetter>();
      // The pick happens only when the object lies on the paper that is currently active.
      if (idService.GetCurrentPaperId() != obj.AcId.paperId)
        return Point3d.Invalid;

        var position = new Point3d();
      var scaledSelectService = CwPlatform.ResolveNotNull<IScaledSelectionService>();
      if (scaledSelectService.SelectUserPoint(obj.AreaPosition, out position, CaeProjectLocalizationDictionary.RaytracingPickingDirectionMessage.GetLocalizedString()) != ErrCode.Success)
        return Point3d.Invalid;

      // A cancelled dialog or a negative entry gives height 0.
      var height = CwPlatform.ResolveNotNull<IDialogStack>().ShowDialogOnOwner(new SelectDirectionPointHeightForm(), out var resultDialogForm) == false || resultDialogForm.UserHeight < 0 ? 0: resultDialogForm.UserHeight;
      position = new Point3d(position.X, position.Y, height);
      // The result is the picked point minus the mounting point. For example, area (100, 200) at
      // 2500 mm with a pick at (400, 200) and height 0 gives (300, 0, -2500).
      var mountHeightPos = new Point3d(obj.AreaPosition.X, obj.AreaPosition.Y, obj.MountingHeightMm);
     
      return position.IsInvalid ? Point3d.Invalid : position - mountHeightPos;
    }
  }
}
