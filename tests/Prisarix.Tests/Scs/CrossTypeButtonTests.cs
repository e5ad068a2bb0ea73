using System;
using System.ComponentModel;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Module;
using Prisarix.Platform.DbSyncronization;
using Prisarix.SCS;
using Prisarix.Tests.Platform;
using Xunit;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The type field of an SCS cross (its DbIdPrp, edited by DbIdEditor&lt;ScsCrossDbIdChangerButtonHandler&gt; in the
    /// property grid): the editor makes its button's handler through the platform's handler factory, which the container
    /// gives it with the handler's own service (the SCS replace service), and the handler gives the cross the catalogue
    /// record that the user picks, starting from the cross's present one.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CrossTypeButtonTests
    {
        [Fact]
        public void The_cross_type_button_gives_the_cross_the_catalogue_record_the_user_picks()
        {
            // the catalogue's choice window, where the user picks record 12 over the cross's record 5
            var catalogue = new Mock<IDatabaseProxyComponent>();
            catalogue.Setup(c => c.SelectDbObject(typeof(DbScsBaseCross), 5)).Returns(new DbScsBaseCross { DbId = 12 });
            var scanned = new[] { typeof(PropertyPageButtonHandlerFactory), typeof(DbSyncStrategyManager), typeof(ScsReplaceService) };
            using (new PlatformJoin(scanned, (typeof(IDatabaseProxyComponent), catalogue.Object)))
            {
                // the cross's own services (its drawing's) are not asked here
                var cross = new ScsPhoneCross(new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object,
                    new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object) { DbId = 5 };
                // the property grid's edited object
                var descriptor = Mock.Of<ICustomTypeDescriptor>(d => d.GetPropertyOwner(It.IsAny<PropertyDescriptor>()) == cross);
                var property = TypeDescriptor.CreateProperty(typeof(ScsPhoneCross), nameof(ScsBaseCross.DbIdPrp), typeof(int));

                // as DbIdEditor<T>.SelectObject does, T from the property's editor
                var editor = typeof(ScsBaseCross).GetProperty(nameof(ScsBaseCross.DbIdPrp))!.GetCustomAttribute<EditorAttribute>(false)!;
                var handlerType = Type.GetType(editor.EditorTypeName, true)!.GetGenericArguments()[0];
                var handler = CwPlatform.ResolveNotNull<IPropertyPageButtonHandlerFactory>().CreateButtonHandler(handlerType, property, descriptor);
                handler.Do();

                Assert.Equal(12, cross.DbId);
            }
        }
    }
}
