/*
 * Turns a list of module slots into one string of their matrix strings, and back again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prisarix.CAE.Db.Space;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

internal static class ModuleSlotsSerializer
{
    #region Общедоступные методы

    public static string Serialize(IReadOnlyList<DbScsModuleSlot> slots)
    {
        if (slots == null || slots.Count == 0)
            return string.Empty;

        var sb = new StringBuilder();
        foreach (var slot in slots)
        {
            if (slot is null) continue;
            sb.Append(slot.GetSpaceMatrix().ToStringData());
            // Each entry ends with '|', so three slots give three separators, including a trailing
            // one. Null slots are skipped and leave no entry.
            sb.Append('|');
        }

        return sb.ToString();
    }

    public static List<DbScsModuleSlot> Deserialize(string serializedStr)
    {
        var slots = new List<DbScsModuleSlot>();

        if (string.IsNullOrEmpty(serializedStr))
            return slots;

        // Empty pieces from the trailing separator are dropped. Slot numbers are reassigned 1, 2,
        // 3 … by position, because numbers are not stored.
        var parts = serializedStr.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        var slotNumber = 1;
        foreach (var part in parts)
        {
            var matrix = new SpaceItemMatrix3d();
            matrix.SetFromString(part);
            slots.Add(ModuleSlotsCreator.CreateSlot(matrix, slotNumber++));
        }

        return slots;
    }
    #endregion
}
