using System.Collections.Generic;
using Moq;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Store;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// Opening the project model as the add-in does (AsuProjectModelService): the model over the project's
    /// store is kept while the project settings stay, made anew over a newly opened store (the old one closed) when
    /// they change, not made while no project database is open, and its store closed on Close.
    /// </summary>
    public sealed class ProjectModelServiceTests
    {
        [Fact]
        public void The_model_is_kept_until_the_settings_change_or_it_is_closed_and_each_time_its_store_is_closed()
        {
            var opened = new List<MemoryProjectStore>();
            var stores = new Mock<IProjectStoreFactory>();
            stores.Setup(s => s.Open()).Returns(() =>
            {
                var store = new MemoryProjectStore();
                opened.Add(store);
                return store;
            });
            var settings = new Mock<IAsuSettingService>();
            settings.Setup(s => s.Settings).Returns(ModelSettings.Default);
            var service = new AsuProjectModelService(stores.Object, settings.Object, new QueuedActions());

            var model = service.Model();
            Assert.Same(model, service.Model());
            Assert.NotNull(model.History);
            Assert.Single(opened);

            settings.Setup(s => s.Settings).Returns(new ModelSettings(Mock.Of<IProjectSettings>(), DefaultMarkingSettings.Instance));
            Assert.NotSame(model, service.Model());
            Assert.Equal(2, opened.Count);
            Assert.True(opened[0].Disposed);

            service.Close();
            Assert.True(opened[1].Disposed);
            stores.Setup(s => s.Open()).Returns((IOwnedProjectStore)null);
            Assert.Null(service.Model());
        }
    }
}
