/*
 * Holds one slot-socket selector for the whole process; the public static field and the property
 * share the same storage, which stays null until assigned.
 */
using System.Windows.Forms;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.Gui
{
    public class GuiGate
    {
        public static IGuiSelectOpsSlotSocket slotSlocketGuiSelector;

        public static IGuiSelectOpsSlotSocket GuiSelectOpsSlotSocket
        {
            get
            {
                return slotSlocketGuiSelector;
            }
            set
            {
                slotSlocketGuiSelector = value;
            }
        }
    }
}
