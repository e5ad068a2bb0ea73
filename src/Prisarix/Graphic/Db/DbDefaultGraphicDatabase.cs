/*
 * Opens the data source holding default graphics at the path given by DefaultGraphicDbPathHelper.
 * A source already registered under that file name is reused. Otherwise a new one is created,
 * opened and registered. Close shuts only a source this instance opened itself.
 */
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db;

public sealed class DbDefaultGraphicDatabase: IDbDefaultGraphicDatabase
{
    [BelongsTo("The constructor argument")]
    private readonly IDataBase _dataBase;

    [BelongsTo("The constructor argument")]
    private readonly IDataModel _dataModel;

    [BelongsTo("The constructor argument")]
    private readonly IDataAssembly _dataAssembly;

    public DbDefaultGraphicDatabase(IDataBase dataBase, IDataModel dataModel, IDataAssembly dataAssembly)
    {
        _dataBase = dataBase;
        _dataModel = dataModel;
        _dataAssembly = dataAssembly;
    }

    #region IDbDefaultGraphicDatabase

    public string DefaultUrl => DefaultGraphicDbPathHelper.GetPath(CwPlatform.ResolveNotNull<IDirectories>());

    public bool Open()
    {
        // Reset first, so that a later Close cannot shut a source that was reused rather than
        // opened here.
        IsOpened = false;
        DataSource = _dataBase.FindSourceByFileName(DefaultUrl);
        if (DataSource == null)
        {
            DataSource = _dataModel.CreateDataSource(_dataAssembly.Assembly);
            DataSource.Open(DefaultUrl);
            if (!DataSource.IsOpened)
            {
                // On a failed open, DataSource still refers to the unopened source, and it is not
                // registered.
                return false;
            }

            _dataBase.AddDataSource(DataSource);
            IsOpened = true;
        }

        return true;
    }

    public void Close()
    {
        if (IsOpened && DataSource?.IsOpened == true)
        {
            DataSource.Close();
        }
    }

    public IDataSource DataSource { get; private set; }

    #endregion

    #region Private members

    /// <summary>
    /// True only when this instance created, opened and registered DataSource.
    /// </summary>
    private bool IsOpened { get; set; }

    #endregion
}
