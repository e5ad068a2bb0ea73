using System.Diagnostics.CodeAnalysis;
using System.IO;
using Cad.Impl.DataContainers;
using Guard;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    ///     Сервис поставляющий информацию о полях динамических данных именование версий хранистя в справочнике
    /// </summary>
    [Component]
    public sealed class EnablerNameVersionService : IEnablerNameVersionService
    {
        /// <summary>
		/// Сервис об именах полей динамических данных с множеством версий
		/// </summary>
        private readonly DsContainer _dsContainer = new DsContainer();

        /// <summary>
        /// Сервис сериализации полей динамических данных в XML
        /// </summary>
        [NotNull]private readonly IDataFieldXmlSerializer _dsXmlSerializer;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dsXmlSerializer">Сервис сериализации полей динамических данных в XML</param>
        public EnablerNameVersionService([NotNull]IDataFieldXmlSerializer dsXmlSerializer)
        {
            ThrowIf.Argument.IsNull(dsXmlSerializer, nameof(dsXmlSerializer));
            _dsXmlSerializer = dsXmlSerializer;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void LoadEnablers(string enablerPath)
        {
            // Clearing before the directory check means a missing folder leaves the container
            // empty, not holding earlier files.
            _dsContainer.Clear();
            // Only the directory part of enablerPath is used; every *.xml file in that folder is
            // loaded, not just the named file.
            var dir = Path.GetDirectoryName(enablerPath);
            if (dir == null || !Directory.Exists(dir))
                return;
            Directory.GetFiles(dir, "*.xml").ForEach(LoadEnablersFile);
        }

        /// <summary>
        /// Files are appended in the order the directory returns them; because duplicates keep the
        /// first entry, that order decides which copy of a repeated version survives.
        /// </summary>
        public void LoadEnablersFile(string enablerFileName)
        {
            _dsContainer.AppendVersionInfo(_dsXmlSerializer.LoadVersionInfo(enablerFileName));
        }

        /// <inheritdoc/>
        public bool IsEnabler(string dataName, int versionId)
            => _dsContainer.GetDsNames(dataName, versionId) != null;

        /// <inheritdoc />
        public DsFields? GetDsFields(string dataName, int versionId) 
            => _dsContainer.GetDsNames(dataName, versionId);
    }
}
