/*
 * Collects shared parameter descriptions for one file, indexed by parameter Guid. Callers add
 * entries with a string Guid and look them up by Guid.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Описывает все параметры из файла с общими параметрами
    /// </summary>
    public sealed class SharedParametersInfo {
        public string FileName { get; }

        /// <summary>
        /// Keyed by Guid; adding a parameter whose Guid is already present replaces the earlier
        /// entry, so the last one wins.
        /// </summary>
        private readonly Dictionary<Guid, SharedParameterInfo> _parametersInfos = new Dictionary<Guid, SharedParameterInfo>();

        public SharedParametersInfo(string fileName) {
            FileName = fileName;
        }

        /// <summary>
        /// Returns the dictionary's live value collection, so later additions show up through a
        /// reference obtained earlier.
        /// </summary>
        public IEnumerable<SharedParameterInfo> Parameters => _parametersInfos.Values;

        public SharedParameterInfo GetInformation(Guid parameterId) {
            if (_parametersInfos.TryGetValue(parameterId, out SharedParameterInfo result)) {
                return result;
            }

            // An unknown id throws instead of returning null.
            throw new ArgumentException($"There is no parameter with id {parameterId}");
        }

        private void AddParameter(SharedParameterInfo sharedParameter) {
            _parametersInfos[sharedParameter.Guid] = sharedParameter;
        }

        public void AddParameter(string guid, IEnumerable<RevitElementId> categories, RevitElementId parameterGroup,
            ParameterBindingType bindingType) {
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(parameterGroup, nameof(parameterGroup));

            // Guid.Parse throws on a null or badly formatted string before anything is stored.
            AddParameter(new SharedParameterInfo(Guid.Parse(guid), categories, parameterGroup, bindingType));
        }
    }
}
