using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.Enums;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

// Compatibility filter for the switch panel property in kit assembly dialogs
public sealed class SwitchPanelKitCompatibleSwitchPanelFilter : IPropertyCompatibleFilterProvider, IPropertyCompatibleNewInstanceInitializer
{
   /// <summary>
   /// Only assembled switch panels may be chosen for the kit; pre-assembled ones are filtered out.
   /// </summary>
   public bool IsCompatible(object obj)
   {
      return obj is DbScsSwitchUtpPanel { PanelType: PatchPanelType.Assembled };
   }

   /// <summary>
   /// A newly created panel is made Assembled so that it passes IsCompatible. Other object types
   /// are left untouched.
   /// </summary>
   public void InitializeNew(object obj)
   {
      if (obj is not DbScsSwitchUtpPanel panel)
         return;

      panel.PanelType = PatchPanelType.Assembled;
   }
}
