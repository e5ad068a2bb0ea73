/*
 * Keeps one settings object of type T for a project and stores it as a file in the same folder as
 * the project file. LoadSettings sets the shared _path, and Save returns without writing while
 * _path is null or empty, so LoadSettings has to run first. Until then, and after any load
 * failure, Settings holds a freshly constructed T, which is why T needs a parameterless
 * constructor.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using System;
using System.IO;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// обслуживание сериализации файл-настроек проекта. Для сериализуемого типа обязательно должен быть определен конструктор
    /// без параметров (он может быть public или private не важно, важно что он должен быть определен)
    /// </summary>
    public abstract class ProjectSettingsService<T> where T : class, new()
    {
        #region === ProjectSettingsService(...) ==================================
        
        protected ProjectSettingsService(IDirectories directories)
        {
            _directories = directories;
            Settings = new T();
        }

        #endregion
        #region === Settings ==================================================
        
        public T Settings { get; private set; }

        #endregion
        #region === LoadSettings(...) ==================================
        
        public void LoadSettings(string projectPath, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            Guard.ThrowIf.Argument.IsNull(projectPath, nameof(projectPath));

            // projectPath is a file path and only its directory is kept. For example, dir/proj.ext
            // gives dir, so the settings file sits next to the project file.
            var path = Path.GetDirectoryName(projectPath);
            Guard.ThrowIf.Variable.IsNull(path, nameof(path));

            _path = OS.PathCombiner.Combine(path, fileName);

            if (!File.Exists(_path))
            {
                try
                {
                    // A missing file is first seeded with a copy from the settings directory. If
                    // that source is missing too, defaults are written to _path and loading stops
                    // there. Only FileNotFoundException is caught; any other exception from the
                    // copy propagates.
                    _directories.CopyFileFromSettingsTo(_path);
                }
                catch (FileNotFoundException)
                {
                    Settings = new T();
                    Save();
                    return;
                }
            }

            // The argument is the directory, not _path; it is used only in the error message.
            DeserializeSettings(path);
        }

        private void DeserializeSettings(string path)
        {
            try
            {
                var serializer = new Serializer<T>();

                // A null result from the serializer also falls back to a default T.
                Settings = serializer.Deserialize(_path) ?? new T();
            }
            catch (Exception ex)
            {
                // A read or parse failure is logged and replaces Settings with defaults. The file
                // on disk is left as it was.
                Settings = new T();

                var message = string.Format(CaeProjectLocalizationDictionary.НевозможноОткрытьФайл_0_.GetLocalizedString(), path);
                ExceptionLogger.Log(ex, message);
            }
        }

        #endregion
        #region === Save() ====================================================

        public void Save()
        {
            // Nothing is written until LoadSettings has set _path.
            if (string.IsNullOrEmpty(_path))
                return;

            var serializer = new Serializer<T>();
            
            serializer.Serialize(_path, Settings);
        }
        #endregion
        #region === Fields  ===================================================
        
        private readonly IDirectories _directories;
        private string _path;
        #endregion
    }
}
