namespace Prisarix.Et;

using System;
using System.Windows.Forms;
using Prisarix.Acad;

/// <summary>
/// An Et tab with a text, a user control, a net and a show-on-plan delegate that can be set, a
/// close event, visibility, and selection handling.
/// </summary>
public interface IEtTab
{
   string Text
   {
      get;
   }

   UserControl Control
   {
      get;
   }

   IAcadNet AcadNet
   {
      get;
      set;
   }

   ShowObjectsOnPlanDelegate ShowObjectsOnPlan
   {
      get;
      set;
   }

   event EventHandler Close;

   void OnTabClose();

   /// <summary>
   /// GetSelectedPath returns the same GlobalId array type that SetSelectedItemByGlobalIds accepts.
   /// </summary>
   GlobalId[] GetSelectedPath();

   void SetSelectedItemByGlobalIds(GlobalId[] path);

   bool IsVisible
   {
      get;
      set;
   }
}
