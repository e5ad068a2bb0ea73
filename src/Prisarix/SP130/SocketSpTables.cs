/*
 * Gathers three tables from ITableService into the list, each cast to ICaeColumnInfoTable: P6_4
 * first, then T6_6_1 and T6_6_2.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.CAE.Project;
using Prisarix.Utils;

namespace Prisarix.SP130;

public sealed class SocketSpTables : SpTableList
{
  public SocketSpTables()
  {
    var tableService = CwPlatform.ResolveNotNull<ITableService>();
    Tables.Add((ICaeColumnInfoTable)tableService.P6_4);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_6_1);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_6_2);

  }
}
