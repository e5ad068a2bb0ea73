using Prisarix.CAE.Db.Space;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Resolves the rack space matrix for a 1-based switch panel slot number.
Returns nothing when the switch panel slot list is short or the kit is not yet
wired to a panel.
*/
internal static class SwitchPanelKitSlotPositionProvider
{
   // Returns the panel slot matrix for a 1-based slot number, or null when unavailable
   public static SpaceItemMatrix3d? GetSlotMatrix(DbSwitchPanelKit panelKit, int slotNumber)
   {
      // A kit not yet linked to a panel has no slot geometry.
      if (panelKit.SwitchPanel == null)
         return null;

      var panelSlots = panelKit.SwitchPanel.GetSpaceSlots();
      if (!TryGetSlotIndex(slotNumber, panelSlots.Count, out var slotIndex))
         return null;

      // A null entry in the slot list also yields null.
      return panelSlots[slotIndex]?.GetSpaceMatrix();
   }

   // Converts UI 1-based slot number into a 0-based list index with bounds validation
   internal static bool TryGetSlotIndex(int slotNumber, int slotsCount, out int slotIndex)
   {
      // Example: slot 1 maps to index 0; slot 0 or slotsCount + 1 is rejected.
      slotIndex = slotNumber - 1;
      return slotIndex >= 0 && slotIndex < slotsCount;
   }
}
