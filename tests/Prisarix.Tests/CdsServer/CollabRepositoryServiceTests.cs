/*
 * Exercises CollabRepositoryService.GetLevels against mocks. One repository, whose VCS read
 * connection reports two branches and their commits, comes from either open call, and the
 * controller built over it fails its first pull. The finder answers for the pulled file. One
 * service is asked twice: once for a branch that exists under another letter case, and once for a
 * branch that does not exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model.Models;
using Eldeza.Api.Repository.VCS;
using Eldeza.Cds.Core.Tools;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.VCS;
using Evos.Api.Model.Output;
using Microsoft.Extensions.Logging.Abstractions;
using Moq;
using Xunit;

namespace Prisarix.Tests.CdsServer
{
    /// <summary>
    /// The CDS core's collaboration service, which lists a server project's levels from a cached repository: it binds a
    /// new cache to the server, pulls, checks out the last commit of the branch named (in any case), and after a failed
    /// attempt retries once from a clean cache; a second failure is reported in the result, not thrown.
    /// </summary>
    public class CollabRepositoryServiceTests
    {
        /// <summary>
        /// Moq can only return through an out parameter from a delegate whose signature has that
        /// out parameter, which no Func type can express, so Pull's setup is given this type.
        /// </summary>
        private delegate bool ServerCall(out CommandResult result);

        [Fact]
        public void AFailedPullIsRetriedOnceAndAMissingBranchEndsInAnErrorResult()
        {
            var dev = new BranchId(Guid.NewGuid());
            var main = new BranchId(Guid.NewGuid());
            var devTip = new CommitId(Guid.NewGuid());
            var history = new Mock<IVCSReadConnection>();
            history.Setup(h => h.GetBranches()).Returns(new[] { new Branch(main, "main"), new Branch(dev, "Dev") });
            // The last Dev commit in list order is devTip, which the Verify below expects to be
            // checked out; the main commit between the two Dev commits must not be taken as Dev's
            // tip.
            history.Setup(h => h.GetCommits()).Returns(new[]
            {
                new Commit(new CommitId(Guid.NewGuid()), dev), new Commit(new CommitId(Guid.NewGuid()), main), new Commit(devTip, dev),
            });
            var repository = new Mock<IConcurrentRepository>();
            repository.As<IConcurrentVCSRepository>().Setup(r => r.VCSReadConnection()).Returns(history.Object);
            var repositories = new Mock<IApiConcurrentRepositoryFactoryProxy>();
            repositories.Setup(f => f.OpenNewRepository(It.IsAny<IProjectLocation>())).Returns(repository.Object);
            repositories.Setup(f => f.OpenRepository(It.IsAny<IProjectLocation>())).Returns(repository.Object);
            var pulls = 0;
            var controller = new Mock<IApiRepositoryVCSController>();
            controller.Setup(c => c.SetServerConfiguration(false, "http://cds", "proj")).Returns(true);
            controller.Setup(c => c.Pull(out It.Ref<CommandResult>.IsAny)).Returns(new ServerCall((out CommandResult result) =>
            {
                // Pull always returns true and carries its outcome in the result: the first call
                // fails with a message and every later one succeeds, so only the first request
                // needs its retry.
                result = ++pulls == 1 ? new CommandResult(false, "сервер недоступен") : new CommandResult(true);
                return true;
            }));
            controller.Setup(c => c.Checkout(devTip)).Returns(true);
            var levels = new List<EldezaLevelLocation> { new EldezaLevelLocation { Path = "Здание - Этаж 1 (+0.000)" } };
            // The finder answers only for a path ending in the project's repository file name, so
            // any other path would break Assert.Same below.
            var finder = Mock.Of<IRepositoryLevelFinder>(f => f.GetLevels(It.Is<string>(p => p.EndsWith("proj.repository"))) == levels);
            var service = new CollabRepositoryService(repositories.Object, Mock.Of<IApiRepositoryVCSControllerFactoryProxy>(p => p.CreateController(repository.Object) == controller.Object),
                finder, Mock.Of<IRepositoryImporter>(), NullLogger<CollabRepositoryService>.Instance);

            // "dev" must find the branch named "Dev".
            var found = service.GetLevels("http://cds", "proj", "dev");
            var missing = service.GetLevels("http://cds", "proj", "release");

            Assert.Same(levels, found.Data);
            Assert.Equal(ResultOutputState.Success, found.Result.State);
            Assert.Contains(found.Result.DetailedOutput, e => e.Level == OutputLevel.Warning && e.ToString().Contains("сервер недоступен"));
            controller.Verify(c => c.Checkout(devTip), Times.Once());
            // The missing branch comes back as null data and an Error state naming the branch in
            // its exception, rather than as a thrown exception.
            Assert.Null(missing.Data);
            Assert.Equal(ResultOutputState.Error, missing.Result.State);
            Assert.Contains("release", missing.Result.Exception!.Message);
        }
    }
}
