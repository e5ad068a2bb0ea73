namespace Prisarix.CAE.Model.TableService {
  /// <summary>
  /// Marks a table that may have no rows: loading it from an empty or missing file shows no warning.
  /// </summary>
  public interface ICaeAllowEmptyTable {
  }
}
