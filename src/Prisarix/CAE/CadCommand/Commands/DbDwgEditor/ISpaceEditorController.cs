/*
 * Opens a database object for editing through a single Edit call.
 */
using Prisarix.Data;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor
{
    public interface ISpaceEditorController
    {
        void Edit(IDbObject editObject);
    }
}
