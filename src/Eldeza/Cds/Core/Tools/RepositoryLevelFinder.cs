/*
 * Lists every level in a repository. It opens the repository, reads all root products and walks
 * each product's nested instances depth first. Each instance with a level facade becomes an
 * EldezaLevelLocation holding a readable path, the serialized level id and, when the instance has
 * a space graphic model, its transformation as a DTO. After each root's walk, GetLevels stamps
 * that root's locations with the root product's serialized id.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Repository;
using Eldeza.Api.Model.Models;
using Eldeza.Api.Model.Serializer;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.Products;
using Evos.Api.Model.Read;

using Microsoft.Extensions.Logging;

using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Cds.Core.Tools
{
    public sealed class RepositoryLevelFinder : IRepositoryLevelFinder
    {
        private readonly ApiConcurrentRepositoryFactory _repositoryFactory;
        private readonly IInstanceIdSerializer _instanceIdSerializer;
        private readonly IModelIdSerializer _modelIdSerializer;
        private readonly ILogger<RepositoryLevelFinder> _logger;
        private readonly IDtoSerializerProvider _dtoSerializerProvider;

        public RepositoryLevelFinder(ApiConcurrentRepositoryFactory repositoryFactory, IInstanceIdSerializer instanceIdSerializer, IModelIdSerializer modelIdSerializer, ILogger<RepositoryLevelFinder> logger, IDtoSerializerProvider dtoSerializerProvider)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryFactory, nameof(repositoryFactory));
            Guard.ThrowIf.Argument.IsNull(instanceIdSerializer, nameof(instanceIdSerializer));
            Guard.ThrowIf.Argument.IsNull(modelIdSerializer, nameof(modelIdSerializer));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(dtoSerializerProvider, nameof(dtoSerializerProvider));

            _repositoryFactory = repositoryFactory;
            _instanceIdSerializer = instanceIdSerializer;
            _modelIdSerializer = modelIdSerializer;
            _logger = logger;
            _dtoSerializerProvider = dtoSerializerProvider;
        }

        /// <inheritdoc />
        public List<EldezaLevelLocation> GetLevels(string repositoryPath)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(repositoryPath, nameof(repositoryPath));

            var projectLocation = new ProjectLocation(repositoryPath);

            _logger.LogDebug("Opening repository at: {Path}", repositoryPath);

            // The repository and read connection stay open for the whole recursive walk and are
            // disposed on return or on an exception.
            using var app = _repositoryFactory.OpenRepository(projectLocation);

            using var readConnection = app.ReadConnection();

            var rootProducts = readConnection.GetProducts(ObjectAccessStrategy.GetAll);

            _logger.LogDebug("Total root products: {Count}", rootProducts.Count);

            var locations = new List<EldezaLevelLocation>();

            foreach (var product in rootProducts)
            {
                Guard.ThrowIf.Variable.IsNull(product, nameof(product));

                // Roots without a product name facade still get a path, which then starts with
                // UnknownRoot.
                string rootName = "UnknownRoot";

                if (product.TryGetPredefinedFacade<IProductName>(out var productName2))
                {
                    rootName = productName2.Name;
                }

                var productLevels = new List<EldezaLevelLocation>();

                AnalyzeProductComposition(product, rootName, productLevels);

                // Every level found under this root, at any depth, gets the root product's id as
                // its container, not the id of its immediate parent.
                foreach (var eldezaLevelLocation in productLevels)
                {
                    Guard.ThrowIf.Variable.IsNull(projectLocation, "location");
                    eldezaLevelLocation.ContainerId = new CdsModelId { SerializedValue = _modelIdSerializer.Serialize(product.ProductId) };
                }


                locations.AddRange(productLevels);
            }

            _logger.LogDebug("Analysis completed. Found {Count} levels.", locations.Count);

            return locations;
        }


        private void AnalyzeProductComposition(IReadOnlyProductInstanceComposition product, string currentPath, List<EldezaLevelLocation> results)
        {
            // The recursion reaches every descendant, including instances nested below a level, so
            // one branch can yield several levels.
            var instances = product.NestedInstances.ToList();

            foreach (var instance in instances)
            {
                string instanceName = "Unknown";

                if (instance.TryGetPredefinedFacade<IProductName>(out var productName))
                {
                    instanceName = productName.Name;
                }

                // Names are joined with " - ". For example, root "Building" and child "Floor 1"
                // give "Building - Floor 1", and a level named L1 there is recorded as "Building -
                // Floor 1 (L1)".
                var fullPath = $"{currentPath} - {instanceName}";

                if (instance.TryGetPredefinedFacade<ILevel>(out var level))
                {
                    // Stays null for levels without a space graphic model facade.
                    DtoTransformationMatrix? dtoTransformationMatrix = null;

                    if (instance.TryGetPredefinedFacade(out ISpaceGraphicModel spaceGraphicModel))
                    {
                        var transformationMatrix = spaceGraphicModel.Transformation;

                        // The conversion uses the converter registered for TransformationMatrix. A
                        // missing converter, or a result that is not a DtoTransformationMatrix,
                        // throws through the guards.
                        var dtoConverter = _dtoSerializerProvider.GetDtoConverter(typeof(TransformationMatrix));
                        Guard.ThrowIf.Variable.IsNull(dtoConverter, nameof(dtoConverter));
                        dtoTransformationMatrix = dtoConverter.ToDtoDirect(transformationMatrix) as DtoTransformationMatrix;

                        Guard.ThrowIf.Variable.IsNull(dtoTransformationMatrix, nameof(dtoTransformationMatrix));
                    }

                    // The level's family id is serialized in untyped form to serve as the attached
                    // instance reference.
                    results.Add(new EldezaLevelLocation
                    {
                        LevelInstanceId = new CdsAttachedInstanceIdReference { SerializedValue = _instanceIdSerializer.Serialize(level.FamilyId.AsUntyped()) },
                        Path = $"{fullPath} ({level.LevelName})",
                        TransformationMatrix = dtoTransformationMatrix,
                    });

                    _logger.LogDebug("Level found at path: {Path} ({LevelName}), ID: {LevelId} ", fullPath, level.LevelName, level.FamilyId.AsUntyped());
                }

                // Descends with the extended path whether or not this instance was a level.
                AnalyzeProductComposition(instance, fullPath, results);
            }
        }
    }
}
