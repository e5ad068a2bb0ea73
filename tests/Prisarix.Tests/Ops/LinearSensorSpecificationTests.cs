using System;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Model.Markers;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.Platform.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The rows a linear detector block adds to the specification: a block whose catalogue record has a base lists the
    /// base it is given once, and a new block is put on the linear detector layer. A block asks the platform's container
    /// for its services when it is made, so the test sets the container (as the SCS admissibility test does) and runs in
    /// that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class LinearSensorSpecificationTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void A_linear_detector_block_with_a_base_lists_its_base_once()
        {
            var net = new OpsNet();
            var database = new Mock<IModelDatabase>();
            net.Net.SetupGet(n => n.DatabaseObjects).Returns(database.Object);
            var sensorBase = new DbOpsFireSensorBase { DbId = 3 };
            database.Setup(d => d.GetDataObject(typeof(DbOpsFireLinearSensor), 1))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == new DbOpsFireLinearSensor { DbId = 1, HasBase = true }));
            database.Setup(d => d.GetDataObject(typeof(DbOpsFireSensorBase), 3))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == sensorBase));
            var filters = Mock.Of<IMarkersFiltersInfo>(f => f.ShowObject(It.IsAny<IMarkableObject>()) == true);

            // a block finds its record through the table of its empty object, as in the program
            var emptySensor = DbOpsFireLinearSensor.EmptyObjRef;
            new DbOpsFireLinearSensor().SetEmptyObject(new DbOpsFireLinearSensor());
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var sender = new OpsLinearSensorSender(net.Net.Object) { DbId = 1, SensorBaseId = 3 };

                Assert.Single(sender.GetChildReportObjects(filters).Where(row => row == sensorBase));
            }
            finally
            {
                ContainerField.SetValue(null, saved);
                new DbOpsFireLinearSensor().SetEmptyObject(emptySensor);
            }
        }

        [Fact]
        public void A_new_linear_detector_is_put_on_the_linear_sensor_layer()
        {
            var layers = new Mock<IObjectDefaultLayerSetter>();
            var setter = (IDefaultDataSetterT<OpsLinearSensor>)Activator.CreateInstance(
                typeof(OpsLinearSensor).Assembly.GetType("Prisarix.OPS.Impl.Devices.FireAlarm.OpsLinearSensorDefaultLayerSetter"), layers.Object);
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var receiver = new OpsLinearSensorReceiver(new OpsNet().Net.Object);

                setter.SetupObject(receiver);

                layers.Verify(l => l.SetDefaultLayer(receiver, "OpsLinearSensor"));
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }
    }
}
