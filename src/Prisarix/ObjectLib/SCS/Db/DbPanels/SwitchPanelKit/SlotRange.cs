namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Describes an inclusive slot range on the switch panel (1-based, as in the UI).
The primary constructor provides the init-only positional API used across the panel kit.
*/
public readonly record struct SlotRange(int Start, int End)
{
   // 1-based slot number inclusive range start
   public int Start { get; init; } = Start;
   // 1-based slot number inclusive range end
   public int End { get; init; } = End;

   // True when the range refers to a single slot
   public bool IsSingle => Start == End;

   /// <summary>
   /// Builds a one-slot range. There is no bounds check here; AskToEnterSlotRange validates input
   /// against the slot count.
   /// </summary>
   public static SlotRange Single(int position) => new SlotRange(position, position);
}
