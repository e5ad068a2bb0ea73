using Prisarix.ObjectLib.ESN.RoomPrototype;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The room prototypes (ElRoomPrototypeSrv), which the prototype editor keeps as a table file of
    /// ElRoomPrototypeRecord rows: each property of a prototype comes back as it was saved.
    /// </summary>
    public sealed class RoomPrototypesTests
    {
        [Fact]
        public void A_saved_prototype_keeps_its_fire_class_and_its_explosion_category_apart()
        {
            var record = new ElRoomPrototypeRecord
            {
                PrototypeName = "Склад",
                EnvExplFzCategory = EnvFire123FzCategoryEnum.Fire_Class21,
                EnvExplCategory = EnvExplCategoryEnum.Expl_B2,
            };

            var read = (ElRoomPrototypeRecord)Assert.Single(
                TableFile.OpenFromTextData(typeof(ElRoomPrototypeRecord), TableFile.SaveToText(typeof(ElRoomPrototypeRecord), new[] { record })));

            Assert.Equal(EnvFire123FzCategoryEnum.Fire_Class21, read.EnvExplFzCategory);
            Assert.Equal(EnvExplCategoryEnum.Expl_B2, read.EnvExplCategory);
        }
    }
}
