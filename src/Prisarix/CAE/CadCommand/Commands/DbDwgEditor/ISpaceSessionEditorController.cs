/*
 * Synchronizes an editor session to the drawing, or to the database for the given drawing object
 * ids.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor
{
    public interface ISpaceSessionEditorController
    {
        void SynchronizeToDwg(SpaceEditorSession session);
        void SynchronizeToDb(SpaceEditorSession session, GlobalId[] dwgObjectIds);
    }
}
