/*
 * Wizard side of a table service: its tables, saving, and restoring default rows.
 */
using System.Collections.Generic;
namespace Prisarix.CAE.Model.TableService {
  public interface ITableServiceWizard {
    void LoadDefaultTable(ICaeColumnInfoTable table);

    List<ICaeColumnInfoTable> TableList { get; }
    void Save();
  }
}
