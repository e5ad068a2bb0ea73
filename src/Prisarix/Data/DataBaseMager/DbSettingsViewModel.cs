/*
 * View model that binds the settings dialog to one shared DirDestClass instance. Its setters write
 * straight into that settings object and re-open the global database when the change touches the
 * folder in use. Writes that change nothing return early, so no reload happens.
 */
using Path = System.IO.Path;

namespace Prisarix.Data.DataBaseMager;

internal sealed class DbSettingsViewModel
{
    private readonly DataBaseManager.DirDestClass _dbFolderSettings;
    private readonly IGlbDbLoader _glbDbLoader;

    public DbSettingsViewModel(DataBaseManager.DirDestClass dbFolderSettings)
    {
        _glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
        _dbFolderSettings = dbFolderSettings;
    }

    public string DirDest
    {
        get => _dbFolderSettings.DirDest;
        set
        {
            // IsDifferentPaths decides whether the path changed; when it reports no difference,
            // nothing is written and no reload happens.
            if (!DataBaseManager.IsDifferentPaths(value, _dbFolderSettings.DirDest))
            {
                return;
            }

            _dbFolderSettings.DirDest = value;
            // The local path triggers a reload only while local mode is active; in remote mode it
            // is just stored.
            if (_dbFolderSettings.IsRemote is false)
            {
                ChangeDataBaseFolder(false);
            }
        }
    }

    public string RemoteDirDest
    {
        get => _dbFolderSettings.RemoteDirDest;
        set
        {
            if (!DataBaseManager.IsDifferentPaths(value, _dbFolderSettings.RemoteDirDest))
            {
                return;
            }

            _dbFolderSettings.RemoteDirDest = value;
            if (_dbFolderSettings.IsRemote)
            {
                // Only a new remote folder in remote mode asks the loader to delete local files
                // (true).
                ChangeDataBaseFolder(true);
            }
        }
    }

    public bool IsRemote
    {
        get => _dbFolderSettings.IsRemote;
        set
        {
            if (_dbFolderSettings.IsRemote == value)
            {
                return;
            }
            _dbFolderSettings.IsRemote = value;
            // Switching mode in either direction reloads without deleting local files.
            ChangeDataBaseFolder(false);
        }
    }

    private void ChangeDataBaseFolder(bool deleteLocalFiles)
    {
        _glbDbLoader.OpenGlobalDataBase(deleteLocalFiles);
    }
}
