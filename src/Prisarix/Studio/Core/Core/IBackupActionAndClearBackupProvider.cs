/*
 * Supplies the backup mode and clear-backup flag read by the PropertyVisible filters.
 */
namespace Prisarix.Studio.Core.Core;

public interface IBackupActionAndClearBackupProvider
{
    ConfigGeneral.MakeBackup BackupAction {get;}
    bool ClearBackup {get;}
}
