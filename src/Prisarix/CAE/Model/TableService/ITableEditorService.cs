/*
 * Opens an editor on a list of tables linked to a wizard.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Model.TableService {
  public interface ITableEditorService {
    void EditTable(List<ICaeColumnInfoTable> tableList, ITableServiceWizard tableServiceWizard, bool closeOnSave = false);
  }
}
