using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The linear detector check of the OPS root check: each block of a linear detector (transmitters and receivers) must sit in a linear detector complex, i.e. have its opposite block; a loose block is an error
    /// naming its own kind (transmitter or receiver), a block of a complex passes.
    /// </summary>
    public sealed class ComplexSensorCheckTests
    {
        [Fact]
        public void Loose_transmitter_and_receiver_are_errors_and_the_blocks_of_a_complex_pass()
        {
            var net = new OpsNet();
            var complex = new Mock<AcadNode>(net.Net.Object);
            complex.As<ISpecRootComlex>();
            var complexId = new GlobalId(default, 7);
            net.Net.Setup(n => n.OpenObject(complexId)).Returns(complex.Object);
            var looseSender = Block<IOpsLinearSensorSender>(net, ComplexSensorType.Transmitter, default);
            var looseReceiver = Block<IOpsLinearSensorReceiver>(net, ComplexSensorType.Receiver, default);
            var pairedSender = Block<IOpsLinearSensorSender>(net, ComplexSensorType.Transmitter, complexId);
            var pairedReceiver = Block<IOpsLinearSensorReceiver>(net, ComplexSensorType.Receiver, complexId);
            net.Net.Setup(n => n.GetNodes<ICurrentProvider>())
                .Returns(new List<ICurrentProvider> { looseSender, pairedSender, looseReceiver, pairedReceiver });

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsComplexSensorCheck");

            Assert.Equal(2, check.CountSuccObject);
            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(new IAcadObject[] { looseSender, looseReceiver }, check.ErrorList.Select(error => error.ErrorObject.Single()));
            Assert.Contains(ObjectLibOpsLocalizationDictionary.Излучатель.GetLocalizedString(), check.ErrorList[0].ErrorMsg);
            Assert.Contains(ObjectLibOpsLocalizationDictionary.Приемник.GetLocalizedString(), check.ErrorList[1].ErrorMsg);
        }

        // A block of a linear detector as a drawing node (the add-in's sender and receiver classes need the module
        // platform), of its kind, in the complex of the id or in none.
        private static TBlock Block<TBlock>(OpsNet net, ComplexSensorType kind, GlobalId complex) where TBlock : class, IOpsLinearSensor, IComplexSensor
        {
            var node = new Mock<AcadNode>(net.Net.Object);
            var block = node.As<TBlock>();
            block.SetupGet(b => b.SensorType).Returns(kind);
            node.Object.ComplexOwnerId = complex;
            return block.Object;
        }
    }
}
