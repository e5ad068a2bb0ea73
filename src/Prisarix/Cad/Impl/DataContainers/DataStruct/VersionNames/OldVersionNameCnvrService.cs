using System.Collections.Generic;
using Guard;
using JetBrains.Annotations;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Сервис конвертации наименований типов динамических данных из старого в новое
    /// </summary>
    [Component]
    public sealed class OldVersionNameCnvrService : IOldVersionNameCnvrService
    {
        /// <summary>
        /// Сериализатор старых типов динамических данных из XML
        /// </summary>
        [NotNull]private readonly IOldVersionNamesXmlSerializer _xmlSerializer;

        /// <summary>
        /// Конвертор наименований  типов динамических данных 
        /// </summary>
        [NotNull,ItemNotNull]
        private Dictionary<string, string> _convertNameDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="xmlSerializer">Сериализатор старых типов динамических данных из XML</param>
        public OldVersionNameCnvrService([NotNull]IOldVersionNamesXmlSerializer xmlSerializer)
        {
            ThrowIf.Argument.IsNull(xmlSerializer, nameof(xmlSerializer));
            _xmlSerializer = xmlSerializer;
        }

        /// <inheritdoc />
        public void LoadOldVersions(string userDataPath)
        {
            // The dictionary is replaced on the next line; this clear only matters to code holding
            // the old instance.
            _convertNameDictionary.Clear();
            // The conversion file always sits under a fixed relative path inside the user data
            // folder.
            var fileName = PathCombiner.Combine(userDataPath, "VersionInfo\\OldUgoTypes.xml");
            _convertNameDictionary = _xmlSerializer.LoadConversionData(fileName);
        }

        /// <inheritdoc />
        public string GetNewVersion([NotNull]string oldName)
            => _convertNameDictionary.GetValueOrDefault(oldName, oldName);
    }
}
