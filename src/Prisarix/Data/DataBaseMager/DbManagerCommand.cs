/*
 * Command that opens the database manager through IDataBaseManager; it reports itself supported,
 * visible and enabled in every state and ignores any Target assigned to it.
 */
using Prisarix.Studio.Core;
using Prisarix.Common.Guard;

namespace Prisarix.Data.DataBaseMager;

public sealed class DbManagerCommand : ICommand
{
    private readonly IDataBaseManager _dataBaseManagerSrv;

    public DbManagerCommand(IDataBaseManager dataBaseManager)
    {
        ThrowIf.Argument.IsNull(dataBaseManager, nameof(dataBaseManager));

        _dataBaseManagerSrv = dataBaseManager;
    }

    bool ICommand.Supported => true;

    public bool IsVisible => true;

    bool ICommand.Enabled => true;

    object? ICommand.Target
    {
        get => null;
        set { }
    }

    void ICommand.Do()
    {
        _dataBaseManagerSrv.ShowDataBaseManager();
    }
}
