/*
 * Finds or creates the default graphic data source stored under the program installation folder
 * and registers it with the shared database. Open must run before Close, and Close closes the
 * source only when Open created it here.
 */
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DbSourceFile = Prisarix.Data.DbSourceFile;

namespace Prisarix.Graphic.Db;

public class DbDefultGraphicDatabase : IDbDefultGraphicDatabase
{
    private readonly IDataBase _dataBase;
    private readonly IDataModel _dataModel;
    private readonly IDataAssembly _dataAssembly;

    public DbDefultGraphicDatabase(IDataBase dataBase, IDataModel dataModel, IDataAssembly dataAssembly)
    {
        _dataBase = dataBase;
        _dataModel = dataModel;
        _dataAssembly = dataAssembly;
    }

    public string DefaultUrl => PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation, "NewDataBase", $"DefaultGraphic{DbSourceFile.DbFileExtension.ActiveDbExtension}");

    public bool Open()
    {       
       IsOpened = false;
      
        // Reuses a source the database already holds for this path; in that case IsOpened stays
        // false, so Close leaves it open.
        DataSource = _dataBase.FindSourceByFileName(DefaultUrl);
        
        if (DataSource == null)
        {
            DataSource = _dataModel.CreateDataSource(_dataAssembly.Assembly);
           DataSource.Open(DefaultUrl);

           if (!DataSource.IsOpened)
               return false;
           // Registering only after a successful open keeps a source that failed to open out of
           // the database.
           _dataBase.AddDataSource(DataSource);
           IsOpened = true;
        }

        return true;
    }


    public void Close()
    {
        if (IsOpened && DataSource != null && DataSource.IsOpened)
            DataSource.Close();
    }

    public IDataSource DataSource { get; private set; }

    private bool IsOpened { get; set; }
}
