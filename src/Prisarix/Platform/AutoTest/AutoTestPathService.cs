using System;
using System.IO;
using System.Xml.Serialization;
using Prisarix.Studio.Core;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.AutoTest
{
    /// <summary>
    /// Keeps the self-test paths of the user in <see cref="FileName"/> in the user's local settings folder.
    /// The test box path falls back to <see cref="DefaultTestBoxPath"/> (set by the add-in at start) while
    /// none is chosen. The saved paths are read when the service is made.
    /// </summary>
    [Component]
    internal sealed class AutoTestPathService : IAutoTestPathService
    {
        /// <summary>
        /// Name of the settings file in the user's local settings folder.
        /// </summary>
        public const string FileName = "AutoTestPaths.config";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AutoTestPathSettings));

        private readonly IDirectories _directories;
        private string _testBoxPath;

        public AutoTestPathService(IDirectories directories)
        {
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            _directories = directories;
            LoadSettings();
        }

        /// <inheritdoc />
        public string TestBoxPath
        {
            get => string.IsNullOrEmpty(_testBoxPath) ? DefaultTestBoxPath : _testBoxPath;
            set => _testBoxPath = value;
        }

        /// <inheritdoc />
        public string TempTestBoxPath { get; set; }

        /// <inheritdoc />
        public string DefaultTestBoxPath { get; set; }

        /// <inheritdoc />
        public string SamplesProjectLogDir { get; set; }

        private string FilePath => string.IsNullOrEmpty(_directories.LocalUserSettings)
            ? null
            : Path.Combine(_directories.LocalUserSettings, FileName);

        /// <summary>
        /// Writes the chosen paths (not the default one), creating the settings folder if needed.
        /// </summary>
        public void SaveSettings()
        {
            var path = FilePath;
            if (path == null)
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var stream = File.Create(path);
            Serializer.Serialize(stream, new AutoTestPathSettings
            {
                TestBoxPath = _testBoxPath,
                TempTestBoxPath = TempTestBoxPath,
                SamplesProjectLogDir = SamplesProjectLogDir,
            });
        }

        /// <summary>
        /// Reads the saved paths; with no file, or a file that cannot be read, the current paths stay.
        /// </summary>
        public void LoadSettings()
        {
            var path = FilePath;
            if (path == null || !File.Exists(path))
                return;

            AutoTestPathSettings settings;
            try
            {
                using var stream = File.OpenRead(path);
                settings = Serializer.Deserialize(stream) as AutoTestPathSettings;
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException || e is UnauthorizedAccessException)
            {
                return;
            }

            if (settings == null)
                return;

            _testBoxPath = settings.TestBoxPath;
            TempTestBoxPath = settings.TempTestBoxPath;
            SamplesProjectLogDir = settings.SamplesProjectLogDir;
        }
    }

    /// <summary>
    /// The saved self-test paths.
    /// </summary>
    public sealed class AutoTestPathSettings
    {
        public string TestBoxPath { get; set; }
        public string TempTestBoxPath { get; set; }
        public string SamplesProjectLogDir { get; set; }
    }
}
