namespace Prisarix.CAE.Model.TableService {
  /// <summary>
  /// Marks a table whose rows are fixed: the table editor offers no new-row entry for it, so the
  /// user edits the values of the rows already there but cannot add rows.
  /// </summary>
  public interface ICaeDisallowAddRowsTable {
  }
}
