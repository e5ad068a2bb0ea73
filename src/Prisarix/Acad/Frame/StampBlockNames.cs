/*
 * Block name constants for drawing stamps: three main stamp size forms, plus separate names for
 * the main, inventory and approval stamp blocks.
 */
namespace Prisarix.Acad.Frame
{
    public sealed class StampBlockNames
    {
        public const string MainStampBigForm3 = "Main_Stamp_Big";
        public const string MainStampMiddleForm5 = "Main_Stamp_Middle";
        public const string MainStampSmallForm6 = "Main_Stamp_Small";

        public const string MainStampBlockName = "MAIN_STAMP";
        public const string InventoryStampBlockName = "INVENTORY_STAMP";
        public const string ApprovalStampBlockName = "APPROVAL_STAMP";
    }
}
