using System;
using System.Reflection;
using System.Reflection.Emit;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Module.Tests;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The product's self-test of symbol type versions: a type marked with a symbol type whose Version constant differs
    /// from the version of its attribute fails the check and is counted among the checked types.
    /// </summary>
    public sealed class UgoVersionCheckTests
    {
        [Fact]
        public void A_version_that_differs_from_the_attribute_fails_also_when_the_base_type_has_no_version()
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("UgoVersionCheck"), AssemblyBuilderAccess.Run);
            var type = assembly.DefineDynamicModule("UgoVersionCheck").DefineType("Symbol", TypeAttributes.Public);
            type.SetCustomAttribute(new CustomAttributeBuilder(typeof(UgoTypeAttribute).GetConstructor(new[] { typeof(int) }), new object[] { 9001 },
                new[] { typeof(UgoTypeAttribute).GetProperty(nameof(UgoTypeAttribute.Version)) }, new object[] { 2 }));
            type.DefineField("Version", typeof(int), FieldAttributes.Public | FieldAttributes.Static | FieldAttributes.Literal).SetConstant(1);
            type.CreateType();
            var arguments = new object[] { assembly, 0, true };

            var checkedTypes = typeof(TestUgoVersion).GetMethod("ProcessAssembly", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new TestUgoVersion(Mock.Of<IGlobVarsService>()), arguments);

            Assert.Equal(1, checkedTypes);
            Assert.False((bool)arguments[2]);
        }
    }
}
