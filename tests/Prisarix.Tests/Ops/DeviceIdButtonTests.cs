using System.ComponentModel;
using System.Reflection;
using Moq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.OpsModule;
using Prisarix.Platform.DbSyncronization;
using Prisarix.Reflection;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The catalogue button beside an OPS device's id in the property grid (its PropPageButton, whose handler the grid
    /// makes through the platform's handler factory): the handler gets the synchronization strategy that the strategy
    /// manager holds for the edited devices' type, so a device whose catalogue choice the user cancels is still brought
    /// in step with its catalogue record (OpsReplaceService hands it to the strategy).
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class DeviceIdButtonTests
    {
        [Fact]
        public void A_device_whose_catalogue_choice_is_cancelled_is_synchronized_by_its_strategy()
        {
            var device = new Mock<ISynchronizedDevice> { DefaultValue = DefaultValue.Mock };
            device.SetupGet(d => d.IsSlotSocketsConverted).Returns(true);
            var descriptor = Mock.Of<ICustomTypeDescriptor>(d => d.GetPropertyOwner(It.IsAny<PropertyDescriptor>()) == device.Object);
            // the catalogue's choice window, which the user cancels
            var catalogue = new Mock<IDatabaseProxyComponent>();
            var scanned = new[]
            {
                typeof(PropertyPageButtonHandlerFactory), typeof(DbSyncStrategyManager), typeof(OpsDeviceDbItemSyncStrategy), typeof(OpsReplaceService),
            };
            using (new PlatformJoin(scanned, (typeof(IDatabaseProxyComponent), catalogue.Object), (typeof(IWoUgoManager), Mock.Of<IWoUgoManager>())))
            {
                var property = TypeDescriptor.CreateProperty(typeof(OpsDevice), nameof(OpsDevice.DbIdPrp), typeof(int));
                var button = typeof(OpsDevice).GetProperty(nameof(OpsDevice.DbIdPrp))!.GetCustomAttribute<PropPageButtonAttribute>(false)!;
                var handler = CwPlatform.ResolveNotNull<IPropertyPageButtonHandlerFactory>().CreateButtonHandler(button.HandlerType, property, descriptor);
                handler.OnClick(null);

                catalogue.Verify(c => c.SelectDbObject(It.IsAny<System.Type>(), null, It.IsAny<UserSelectPredicate>(), It.IsAny<int>()));
                device.Verify(d => d.IsObjectSynchronizing());
            }
        }
    }
}
