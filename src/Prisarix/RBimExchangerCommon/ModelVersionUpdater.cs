/*
 * Upgrades a model one version at a time, using one-step converters keyed by their target version.
 * The constructor checks the converter set once. No converter may target a version above the
 * session version, and no two may share a target. Every version from 1 through the session version
 * must be covered. UpdateToActualVersion then applies the converters in ascending order.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBimExchangerCommon.Interfaces;

namespace Prisarix.RBimExchangerCommon
{
    public abstract class ModelVersionUpdater<TModel> : IModelVersionUpdater<TModel> 
        where TModel : class,IVersionModel
    {
        private readonly Dictionary<int, IModelVersionConverter<TModel>> _converts;
        private readonly int _sessionModelVersionId;

        protected ModelVersionUpdater(IEnumerable<IModelVersionConverter<TModel>> converters, int sessionModelVersionId)
        {
            _sessionModelVersionId = sessionModelVersionId;
            var converts = new Dictionary<int, IModelVersionConverter<TModel>>();
            foreach (var converter in converters)
            {
                var version = converter.ToVersion();
                if (version > _sessionModelVersionId)
                    throw new Exception($"Version of {converter.GetType()} Converter {version} is more then sessionVersionId {sessionModelVersionId}");
                if (converts.ContainsKey(version))
                    throw new Exception($"There are multiple implementations for {version} converter\n" +
                                        $"{converter.GetType()}\n" +
                                        $"{converts[version].GetType()}");
                converts.Add(version, converter);
            }

            // Example: session version 3 needs converters for 1, 2 and 3, so a missing 2 fails
            // here rather than during an upgrade.
            for (var i = 1; i <= _sessionModelVersionId; i++)
                if (!converts.ContainsKey(i))
                    throw new Exception($"Not found converter to {i} version");
            _converts = converts;
        }


        public void UpdateToActualVersion(TModel model)
        {
            while (model.VersionId < _sessionModelVersionId)
            {
                // A model at version 1 with session version 3 runs converter 2, then converter 3;
                // a model at or above the session version is left unchanged.
                _converts[model.VersionId + 1].Convert(model);
                model.VersionId++;
            }

        }

     }
}
