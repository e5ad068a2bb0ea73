/*
 * Synchronization runs in two passes over the database files that DataBaseManager finds in a
 * folder tree. The first pass maps each remote file to a local path under the same relative
 * folders, copies it when needed, and records every mapped local path. The second pass deletes the
 * local database files that were not recorded. Progress counts and the cancellation token live in
 * the SynchronizationState the caller passes in. The delete pass relies on the full record from
 * the first pass, so it runs only if copying was not cancelled.
 */
namespace Prisarix.Data.DataBaseMager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    using Prisarix.Common.Guard;
    using Prisarix.Data.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.Platform.PlatformIfaces;

    /// <summary>
    /// Копирует базы данных сетевой библиотеки (<see cref="DataBaseManager.DirDestClass.RemoteDirDest"/>)
    /// в локальную папку (<see cref="IDatabaseFolderSettings.LocalFolderPath"/>), сохраняя вложенность
    /// папок: новые и изменённые файлы копируются, локальные базы, которых в библиотеке больше нет,
    /// удаляются. Ход виден в <see cref="SynchronizationState"/>; отмена через её токен прерывает
    /// копирование между файлами.
    /// </summary>
    internal sealed class DataBaseSynchronizer
    {
        private readonly SynchronizationState _state;
        private readonly IDatabaseFolderSettings _folderSettings;
        private readonly IMessageBox _messageBox;

        public DataBaseSynchronizer(SynchronizationState state, IDatabaseFolderSettings folderSettings, IMessageBox messageBox)
        {
            ThrowIf.Argument.IsNull(state, nameof(state));
            ThrowIf.Argument.IsNull(folderSettings, nameof(folderSettings));
            _state = state;
            _folderSettings = folderSettings;
            // The message box is not checked, so it may be null; the unavailable-library message
            // is then skipped.
            _messageBox = messageBox;
        }

        /// <summary>
        /// Синхронизирует локальную папку с сетевой библиотекой. Без сетевой библиотеки в настройках
        /// ничего не делает; недоступная библиотека сообщается пользователю, а локальные базы
        /// остаются как были.
        /// </summary>
        public void Synchronize()
        {
            var settings = _folderSettings.DbFolderSettings;
            if (settings == null || !settings.IsRemote)
                return;

            var remoteFolder = settings.RemoteDirDest;
            var localFolder = _folderSettings.LocalFolderPath;
            if (string.IsNullOrEmpty(remoteFolder) || !Directory.Exists(remoteFolder))
            {
                _messageBox?.Show(
                    DataBaseLocalizationDictionary.НеУдалосьВыполнитьПодключениеКБазеДанных_ОтсутствуетПравоДоступа_.GetLocalizedString(),
                    DataBaseLocalizationDictionary.ОшибкаОткрытияБД.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            var token = _state.CancellationToken;
            var remoteFiles = DataBaseManager.GetDbFileNamesInFolders(DataBaseManager.GetFolders(remoteFolder, token));
            // The total is at least 1, so an empty library gives TotalCount 1 with ProcessedCount
            // 0 rather than 0 of 0.
            _state.TotalCount = Math.Max(remoteFiles.Count, 1);
            _state.ProcessedCount = 0;

            // Full paths are compared ignoring case, so two spellings of the same local file count
            // as one.
            var keptLocalFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var remoteFile in remoteFiles)
            {
                // Cancellation is checked only between files, so a copy in progress finishes.
                // Returning here also skips the delete pass, because the kept set is still
                // incomplete.
                if (token is { IsCancellationRequested: true })
                    return;

                var localFile = Path.Combine(localFolder, GetRelativePath(remoteFolder, remoteFile));
                // The path is recorded before copying, so a local file whose copy fails is kept
                // rather than deleted.
                keptLocalFiles.Add(Path.GetFullPath(localFile));
                try
                {
                    if (NeedsCopy(remoteFile, localFile))
                    {
                        // Path.GetDirectoryName gives null only for a root path, and the local
                        // folder is used then.
                        Directory.CreateDirectory(Path.GetDirectoryName(localFile) ?? localFolder);
                        File.Copy(remoteFile, localFile, overwrite: true);
                        // Setting the copy's write time to the remote one makes NeedsCopy find
                        // equal times on the next run.
                        File.SetLastWriteTimeUtc(localFile, File.GetLastWriteTimeUtc(remoteFile));
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                {
                    // A file that is locked or closed to the user stays as it was; the others go on.
                    Trace.WriteLine($"DataBaseSynchronizer: {remoteFile}: {exception.Message}");
                }

                // Files that failed to copy are counted too, so the count shows files attempted.
                _state.ProcessedCount++;
            }

            // A missing local folder has nothing to delete.
            if (token is { IsCancellationRequested: true } || !Directory.Exists(localFolder))
                return;

            var localFiles = DataBaseManager.GetDbFileNamesInFolders(DataBaseManager.GetFolders(localFolder, token));
            foreach (var localFile in localFiles.Where(f => !keptLocalFiles.Contains(Path.GetFullPath(f))))
            {
                try
                {
                    File.Delete(localFile);
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                {
                    Trace.WriteLine($"DataBaseSynchronizer: {localFile}: {exception.Message}");
                }
            }
        }

        /// <summary>
        /// Файл копируется, если локальной копии нет или она отличается размером или временем
        /// записи.
        /// </summary>
        private static bool NeedsCopy(string remoteFile, string localFile)
        {
            if (!File.Exists(localFile))
                return true;
            var remote = new FileInfo(remoteFile);
            var local = new FileInfo(localFile);
            // Times must match exactly. Same size with a newer remote time still copies.
            return remote.Length != local.Length || remote.LastWriteTimeUtc != local.LastWriteTimeUtc;
        }

        private static string GetRelativePath(string folder, string file)
        {
            // The trailing separator stops a sibling folder from matching. With root "C:\lib\",
            // "C:\lib\A\x.db" gives "A\x.db", but "C:\lib2\x.db" fails the prefix test and keeps
            // only "x.db".
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(file);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? full.Substring(root.Length) : Path.GetFileName(full);
        }
    }
}
