/*
 * Panel sizes of 19 and 10 inches, stored as 0 and 1 and shown with inch-mark labels.
 */
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    [Enum(PanelSizeEnum.SIZE_19, "19\"", PanelSizeEnum.SIZE_10, "10\"")]
    public enum PanelSizeEnum
    {
        SIZE_19 = 0,
        SIZE_10 = 1
    }
}
