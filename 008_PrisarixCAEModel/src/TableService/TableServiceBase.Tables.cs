namespace Prisarix.CAE.Model.TableService {
  public abstract partial class TableServiceBase {
    /// <summary>
    /// Fills the table list (and the folder of the table files) as the component initializes,
    /// before Activate loads each table from its file.
    /// </summary>
    protected abstract void AddTables();
  }
}
