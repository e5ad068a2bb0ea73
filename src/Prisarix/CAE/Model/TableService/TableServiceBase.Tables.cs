namespace Prisarix.CAE.Model.TableService {
  public abstract partial class TableServiceBase {
    /// <summary>
    /// Sets FilePath and puts every table of the service into _tableList; called once from
    /// Initialize, before Activate reads the rows of each table from its file.
    /// </summary>
    protected abstract void AddTables();
  }
}
