using System.Collections;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Emit.PropertySerializers;
using Prisarix.Cad.DataContainers;
using Prisarix.Platform.DbSyncronization;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The save of an object's list of nested records (ChildListPropertySerializer, a composite child property): a list
    /// left null on the object is saved as its load leaves it, with the records stored for it kept.
    /// </summary>
    public sealed class ChildListSerializerTests
    {
        public sealed class Holder
        {
            public IList Items { get; set; }
        }

        [Fact]
        public void An_object_whose_child_list_is_null_saves_and_keeps_its_stored_records()
        {
            var records = new Mock<IDsDataCollection>();
            records.Setup(r => r.GetDsData(nameof(Holder.Items))).Returns(new[] { Mock.Of<IDsData>() });
            var data = Mock.Of<IDsData>(d => d.DataCollection == records.Object);
            var serializer = new ChildListPropertySerializer(typeof(Holder), typeof(Holder).GetProperty(nameof(Holder.Items)), null,
                Mock.Of<IUgoDataBankComponent>(), Mock.Of<IWoFactory>(), null,
                new ObjDataProxy(Mock.Of<IUgoTypes>()), Mock.Of<IDbSyncStrategyManager>());

            serializer.SaveValue(new PropertySerializeData(data, 0, new Holder(), 1), false);

            records.Verify(r => r.RemDsData(It.IsAny<string>()), Times.Never());
        }
    }
}
