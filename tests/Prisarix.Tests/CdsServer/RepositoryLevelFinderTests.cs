/*
 * Builds a product tree from Moq mocks whose facades exist only where set up, and runs
 * RepositoryLevelFinder on a mocked repository opened by file path. It checks the levels reported:
 * their order and paths, their container ids read back through the same ModelIdSerializer, and
 * their placements and instance ids. It also checks that the repository and its read connection
 * are disposed.
 */
using System;
using System.Linq;
using Eldeza.Api.Repository;
using Eldeza.Cds.Core.Tools;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.Products;
using Microsoft.Extensions.Logging.Abstractions;
using Moq;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.CdsServer
{
    /// <summary>
    /// The CDS core's level finder, which the collaboration service runs on a pulled repository file to list the
    /// levels (floors) a client may place its model on: every level under every root product, however deep,
    /// named by the path of instance names, with the root product as its container and its placement when it has one.
    /// </summary>
    public class RepositoryLevelFinderTests
    {
        [Fact]
        public void LevelsInsideLevelsAreFoundWithTheirPathsTheirRootAsContainerAndAPlacementOnlyWhereTheyHaveOne()
        {
            // The tree: the named root holds an instance with no level or placement, which holds
            // the first floor (level +0.000, identity placement), which holds an unnamed basement
            // level; the unnamed root holds the roof level directly.
            var basement = Instance(null, Level("Подвал"));
            var floor = Instance("Этаж 1", Level("+0.000"), TransformationMatrix.Identity, basement);
            var root = new Mock<IReadOnlyProduct>();
            root.SetupGet(p => p.ProductId).Returns(new ModelId(Guid.NewGuid()));
            var name = Name("Здание");
            root.Setup(p => p.TryGetPredefinedFacade(out name)).Returns(true);
            root.SetupGet(p => p.NestedInstances).Returns(new[] { Instance("Корпус", null, null, floor) });
            var unnamedRoot = new Mock<IReadOnlyProduct>();
            unnamedRoot.SetupGet(p => p.ProductId).Returns(new ModelId(Guid.NewGuid()));
            unnamedRoot.SetupGet(p => p.NestedInstances).Returns(new[] { Instance("Кровля", Level("+9.000")) });

            var connection = new Mock<IRepositoryReadConnection>();
            connection.Setup(c => c.GetProducts(ObjectAccessStrategy.GetAll)).Returns(new[] { root.Object, unnamedRoot.Object });
            var repository = new Mock<IConcurrentRepository>();
            repository.Setup(r => r.ReadConnection(false)).Returns(connection.Object);
            var factory = new Mock<ApiConcurrentRepositoryFactory>();
            // The factory answers only for a ProjectLocation with exactly this file path, so the
            // test also checks how the finder turns its argument into a location.
            factory.Setup(f => f.OpenRepository(It.Is<IProjectLocation>(l => ((ProjectLocation)l).FilePath == "/tmp/p.repository"))).Returns(repository.Object);
            var modelIds = new ModelIdSerializer();
            var finder = new RepositoryLevelFinder(factory.Object, new InstanceIdSerializer(), modelIds, NullLogger<RepositoryLevelFinder>.Instance, new DtoSerializerProvider());

            var levels = finder.GetLevels("/tmp/p.repository");

            // Paths join instance names with " - " from the root down and end with the level name
            // in parentheses; an unnamed instance reads Unknown and an unnamed root reads
            // UnknownRoot, and a level comes before the levels nested inside it.
            Assert.Equal(new[] { "Здание - Корпус - Этаж 1 (+0.000)", "Здание - Корпус - Этаж 1 - Unknown (Подвал)", "UnknownRoot - Кровля (+9.000)" },
                levels.Select(l => l.Path));
            Assert.Equal(new[] { root.Object.ProductId, root.Object.ProductId, unnamedRoot.Object.ProductId },
                levels.Select(l => modelIds.Deserialize(l.ContainerId!.SerializedValue)));
            // The identity placement comes out as 12 values, while the basement, which has no
            // placement of its own, gets none rather than its parent's.
            Assert.Equal(12, levels[0].TransformationMatrix!.MatrixValues!.Length);
            Assert.Null(levels[1].TransformationMatrix);
            Assert.NotEqual(levels[0].LevelInstanceId!.SerializedValue, levels[1].LevelInstanceId!.SerializedValue);
            repository.Verify(r => r.Dispose());
            connection.Verify(c => c.Dispose());
        }

        private static IProductName Name(string name) => Mock.Of<IProductName>(n => n.Name == name);

        private static ILevel? Level(string name) =>
            Mock.Of<ILevel>(l => l.LevelName == name && l.FamilyId == new InstanceId<ILevel>(Guid.NewGuid()));

        /// <summary>
        /// A facade not set up here reads as absent, because a loose Moq mock returns false from an
        /// unset TryGetPredefinedFacade; name, level and placement are set up independently of each
        /// other.
        /// </summary>
        private static IReadOnlyProductInstanceComposition Instance(string? name, ILevel? level, TransformationMatrix? placement = null,
            params IReadOnlyProductInstanceComposition[] nested)
        {
            var instance = new Mock<IReadOnlyProductInstanceComposition>();
            instance.SetupGet(i => i.NestedInstances).Returns(nested);
            if (name != null)
            {
                var productName = Name(name);
                instance.Setup(i => i.TryGetPredefinedFacade(out productName)).Returns(true);
            }

            if (level != null)
            {
                // Moq hands back, through the out parameter, the value the variable holds when the
                // setup runs, so the level passed in is the one the finder reads.
                instance.Setup(i => i.TryGetPredefinedFacade(out level)).Returns(true);
            }

            if (placement != null)
            {
                var graphic = Mock.Of<ISpaceGraphicModel>(g => g.Transformation == placement);
                instance.Setup(i => i.TryGetPredefinedFacade(out graphic)).Returns(true);
            }

            return instance.Object;
        }
    }
}
