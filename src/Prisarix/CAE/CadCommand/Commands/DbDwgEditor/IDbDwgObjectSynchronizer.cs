/*
 * Pairs a drawing type with a database item type and moves data between them, in either direction,
 * within a space editor session.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Db.Space;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor;

public interface IDbDwgObjectSynchronizer
{
    Type DwgType { get; }
    DbSpaceItemType DbType { get; }
    bool MoveDataToDb(SpaceEditorSession session, IAcadNode dwgObject);
    void MoveDataToDwg(IAcadNet net, SpaceEditorSession session, IDbSpaceItem spaceItem);
}
