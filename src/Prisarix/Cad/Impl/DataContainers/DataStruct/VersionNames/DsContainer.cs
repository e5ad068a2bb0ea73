/*
 * Groups layouts by data name, with each name owning one DsVersionContainer that holds its
 * versions. Layouts can be added one at a time or merged in from another container. When a name is
 * already present, the incoming data goes to the existing version container; otherwise a version
 * container is created or stored for it.
 */
using System.Collections.Generic;
using Cad.Impl.DataContainers;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    public sealed class DsContainer
    {
        private readonly Dictionary<string, DsVersionContainer> _dataContainer = new Dictionary<string, DsVersionContainer>();

        public IEnumerable<DsVersionContainer> VersionData => _dataContainer.Values;

        public void Clear()
        {
            _dataContainer.Clear();
        }

        public void AppendDsFields(DsFields dsFields)
        {
            if (_dataContainer.ContainsKey(dsFields.DataName))
            {
                _dataContainer[dsFields.DataName]
                    .AppendVersionInfo(dsFields);
                return;
            }

            var verContainer = new DsVersionContainer(dsFields.DataName);
            _dataContainer.Add(dsFields.DataName, verContainer);
            verContainer.AppendVersionInfo(dsFields);
        }

        public void AppendVersionInfo(DsContainer srcContainer)
        {
            foreach (var container in srcContainer._dataContainer.Values)
            {
                AppendVersionInfo(container);
            }
        }

        public void AppendVersionInfo(DsVersionContainer srcVersionContainer)
        {
            if (!_dataContainer.ContainsKey(srcVersionContainer.DataName))
            {
                // The source version container is stored by reference, not copied, so later
                // changes to it also appear through this container.
                _dataContainer.Add(srcVersionContainer.DataName, srcVersionContainer);
                return;
            }
            _dataContainer[srcVersionContainer.DataName].AppendVersionInfo(srcVersionContainer);
        }

        public DsFields GetDsNames(string dataName, int versionId)
        {
            if (!_dataContainer.ContainsKey(dataName))
            {
                // An unknown name gives null without reaching the per-version lookup.
                return null;
            }
            return _dataContainer[dataName].GetDsNames(versionId);
        }
    }
}
