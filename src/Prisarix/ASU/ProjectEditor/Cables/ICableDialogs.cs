/*
 * Adds a cable pick to the editor dialogs that may return null; its current-object argument is
 * optional and defaults to null.
 */
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.ProjectEditor.Cables;

public interface ICableDialogs : IEditorDialogs
{
    ElWire? PickCable(IDbObject current = null);
}
