/*
 * Registers tables, loads them, and shows a wizard over them.
 */
namespace Prisarix.CAE.Model.TableService {
  public interface ICaeTableViewService {
    void AddTable(ICaeColumnInfoTable table);
    void ShowWizard();
    void LoadTables();
  }
}
