/*
 * Builds a fixed list of nine tables taken from the platform's ITableService and keeps them in the
 * order they are added, for use wherever an SpTableList is expected.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Model.TableService;
using Prisarix.CAE.Project;
using Prisarix.Utils;

namespace Prisarix.SP130;

public class PowerOtherSpTables : SpTableList
{
  public PowerOtherSpTables()
  {
    var tableService = CwPlatform.ResolveNotNull<ITableService>();
    // Each property is cast explicitly. If a table object does not implement ICaeColumnInfoTable,
    // the cast throws InvalidCastException and construction stops.
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_8);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_9);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_11);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_12);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_13);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_14);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_15);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_16);
    Tables.Add((ICaeColumnInfoTable)tableService.T6_7_17);

  }
}
