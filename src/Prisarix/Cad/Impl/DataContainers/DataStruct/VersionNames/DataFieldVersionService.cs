/*
 * Holds the layouts read from a per-document XML version bank and answers lookups by data name and
 * version id. Saving first merges every currently registered layout into the same container and
 * then writes it through the XML serializer. Loading clears the container and fills it with what
 * the serializer read. The container is cleared only on load, so each save merges into whatever
 * was loaded or saved before.
 */
using System.Diagnostics.CodeAnalysis;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    [Component]
    public sealed class DataFieldVersionService : IDataFieldVersionService
    {
        private readonly IMngDataFieldRegisterService _regDataService;
        private readonly IDataFieldXmlSerializer _dsXmlSerializer;
        private readonly DsContainer _dsContainer = new DsContainer();


        public DataFieldVersionService(IMngDataFieldRegisterService regDataService, IDataFieldXmlSerializer dsXmlSerializer)
        {
            _regDataService = regDataService;
            _dsXmlSerializer = dsXmlSerializer;
        }

        public void SaveVersionNamesXml(string doiFileName)
        {
            AddCurrentVersionNames();
            _dsXmlSerializer.SaveVersionInfo(doiFileName, _dsContainer);
        }

        public void LoadVersionNamesXml(string doiFileName)
        {
            _dsContainer.Clear();

            var loadContainer = _dsXmlSerializer.LoadVersionInfo(doiFileName);
            _dsContainer.AppendVersionInfo(loadContainer);
        }

        private void AddCurrentVersionNames()
        {
            foreach (var dsFields in _regDataService.GetRegisteredDsFields())
            {
                _dsContainer.AppendDsFields(dsFields);
            }
        }

        public DsFields GetDsFields(string dataName, int versionId)
        {
            // Returns null when no layouts are held for the data name.
            return _dsContainer.GetDsNames(dataName, versionId);
        }

    }
}
