using System;
using Moq;
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.SCS;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The calculation result a transformer shows (its feeder's result; the transformer takes its services from the
    /// platform's container when made): a transformer without a feeder shows an empty one.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class TransformerResultTests
    {
        [Fact]
        public void A_transformer_without_a_feeder_shows_an_empty_result()
        {
            using (new PlatformJoin(Type.EmptyTypes, (typeof(IContainer), new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object)))
            {
                IShell transformer = new ElTransformer(new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object);

                Assert.IsType<ScsPwCalcResult>(transformer.CalculationResult);
            }
        }
    }
}
