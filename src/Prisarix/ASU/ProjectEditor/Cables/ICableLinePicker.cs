/*
 * Declares a cable pick that takes no arguments and whose ElWire result may be null.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.ProjectEditor.Cables;

public interface ICableLinePicker
{
    ElWire? PickCable();
}
