/*
 * Groups visibility filters for properties, each implementing IFilterPropertyProvider and
 * computing Visible on every read. Because nothing is cached, each answer follows later changes in
 * the underlying state instead of being fixed at construction. Two filters read the backup
 * settings through an injected IBackupActionAndClearBackupProvider, and the third checks the
 * operating system.
 */
using Prisarix;
using Prisarix.Guard;

namespace Prisarix.Studio.Core.Core.PropertyVisible;

public class PropertyVisible
{
    public sealed class BackupActionIsBeforeOpen : Kit.Reflection.IFilterPropertyProvider
    {
        private readonly IBackupActionAndClearBackupProvider _backupActionAndClearBackup;
        /// <summary>
        /// The provider is checked for null here so Visible can read it later without a guard.
        /// </summary>
        public BackupActionIsBeforeOpen(IBackupActionAndClearBackupProvider backupActionAndClearBackup)
        {
            // ReSharper disable ConstantConditionalAccessQualifier
            ThrowIf.Argument.IsNull(backupActionAndClearBackup, nameof(backupActionAndClearBackup));
            // ReSharper restore ConstantConditionalAccessQualifier

            _backupActionAndClearBackup = backupActionAndClearBackup;
        }

        /// <summary>
        /// Any backup mode other than BeforeOpen hides the property, whatever ClearBackup holds.
        /// </summary>
        public bool Visible => _backupActionAndClearBackup.BackupAction == ConfigGeneral.MakeBackup.BeforeOpen;
    }
    public sealed class BackupActionIsBeforeOpenAndClearBackup : Kit.Reflection.IFilterPropertyProvider
    {
        private readonly IBackupActionAndClearBackupProvider _backupActionAndClearBackup;
        public BackupActionIsBeforeOpenAndClearBackup(IBackupActionAndClearBackupProvider backupActionAndClearBackup)
        {
            // ReSharper disable ConstantConditionalAccessQualifier
            ThrowIf.Argument.IsNull(backupActionAndClearBackup, nameof(backupActionAndClearBackup));
            // ReSharper restore ConstantConditionalAccessQualifier

            _backupActionAndClearBackup = backupActionAndClearBackup;
        }

        /// <summary>
        /// Stricter than BackupActionIsBeforeOpen: with BackupAction BeforeOpen and ClearBackup
        /// false, that filter shows the property and this one hides it.
        /// </summary>
        public bool Visible => _backupActionAndClearBackup.BackupAction == ConfigGeneral.MakeBackup.BeforeOpen &&
                               _backupActionAndClearBackup.ClearBackup;
    }

    public sealed class IsWindowsOs : Kit.Reflection.IFilterPropertyProvider
    {
        /// <summary>
        /// Needs no constructor argument and rereads OS.CurrentOS on every access.
        /// </summary>
        public bool Visible => OS.CurrentOS == OsType.Windows;
    }
}
