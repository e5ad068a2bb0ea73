namespace Prisarix.CAE.Model.TableService {
  /// <summary>
  /// Marks a table whose rows are fixed: the table editor offers no new-row entry for it.
  /// </summary>
  public interface ICaeDisallowAddRowsTable {
  }
}
