namespace Prisarix.CAE.Model.TableService {
  /// <summary>
  /// Marks a table that may be left without rows: TableServiceBase.Activate shows no warning when
  /// its file is missing or empty.
  /// </summary>
  public interface ICaeAllowEmptyTable {
  }
}
