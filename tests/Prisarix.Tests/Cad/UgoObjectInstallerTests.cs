using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// A symbol placed on the plan (UgoObjectInstaller.SetWoOnPlan): a symbol bound to no element type (type id zero or
    /// below) is placed as a plain object, of which the object creator's listeners are told; no node is made for it.
    /// </summary>
    public sealed class UgoObjectInstallerTests
    {
        [Fact]
        public void A_symbol_of_no_element_type_is_placed_as_a_plain_object_and_told()
        {
            var ugo = new WoUgoData { UgoElemTypeId = 0 };
            var wo = Mock.Of<IWsWoWrapper>();
            var notifier = new Mock<IObjectCreatorNotifier>();
            var installer = new UgoObjectInstaller(notifier.Object, Mock.Of<IWoCreatorComponent>(c => c.CreateObject(ugo) == wo),
                Mock.Of<IUgoTypes>(), Mock.Of<IWoObjectFactory>(), Mock.Of<IDatabaseProxyComponent>(), Mock.Of<IDocumentLocker>(),
                Mock.Of<ICwCadDrawManager>(), Mock.Of<IObjectDefaultDataSetterContainer>(), Mock.Of<IAcadDBSetter>());

            Assert.Null(installer.SetWoOnPlan(Mock.Of<IAcadNet>(), ugo));
            notifier.Verify(n => n.InvokeUgoCreated(wo), Times.Once());
        }
    }
}
