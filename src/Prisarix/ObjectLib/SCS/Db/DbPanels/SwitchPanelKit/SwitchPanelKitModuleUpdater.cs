using Prisarix.CAE.Db.Space;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Applies slot-based transforms from the switch panel kit to placed socket wrappers.
Resolves the target matrix through SwitchPanelKitSlotPositionProvider and copies
position and basis vectors onto the wrapper; guards every null reference.
*/
internal static class SwitchPanelKitModuleUpdater
{
   // Synchronizes wrapper geometry with its current slot, keeping existing orientation if the slot is missing
   public static void UpdateModulePosition(DbSwitchPanelKit kit, DbScsUtpSocketWrapper wrapper)
   {
      Guard.ThrowIf.Argument.IsNull(kit);
      Guard.ThrowIf.Argument.IsNull(wrapper);

      // The matrix is looked up by the wrapper's 1-based SlotNumber.
      var matrix = SwitchPanelKitSlotPositionProvider.GetSlotMatrix(kit, wrapper.SlotNumber);
      // When the slot cannot be resolved, the existing position and axes are kept.
      if (matrix == null)
         return;

      // Position and all three axes come from the same matrix, so the transform stays consistent.
      wrapper.Position = matrix.Position;
      wrapper.TransformationAxeX = matrix.TransformationAxeX;
      wrapper.TransformationAxeY = matrix.TransformationAxeY;
      wrapper.TransformationAxeZ = matrix.TransformationAxeZ;
   }
}
