using Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;
using Prisarix.SCS.Reports.SchemaGenerator;
using Prisarix.Tests.Platform;
using Prisarix.Utils;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The schema settings name their colours in the property grid through the platform's colour names (ICwSystemColors,
    /// resolved from the container as the settings ask for it): the SCS shell schema's connection kinds
    /// (SchemaDimensions' threads) and the OPS schema's layers (OpsSchemaConfig) by the name the colour has among the
    /// defined colours, and a colour without a name by its channels.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class SchemaColourNamesTests
    {
        [Fact]
        public void The_scs_threads_and_ops_layers_show_their_colours_by_name_and_other_colours_by_their_channels()
        {
            using (new PlatformJoin(typeof(CwSystemColorNames)))
            {
                var dimensions = new SchemaDimensions();
                dimensions.SetDefault();
                var ops = new OpsSchemaConfig();
                ops.SetEmptyDataToDefault();

                Assert.Equal("WP_PANEL_TP толщина 0.2 цвет Chocolate", dimensions.Thread1.ToString());
                Assert.Equal("Имя слоя: SS_TRAIN_LAYER; цвет: MediumOrchid", ops.TrainLayer.ToString());

                dimensions.Thread1.ThreadColor = new CwColor(10, 20, 30);
                ops.TrainLayer.LayerColor = new CwColor(10, 20, 30);
                Assert.Equal("WP_PANEL_TP толщина 0.2 цвет (10, 20, 30)", dimensions.Thread1.ToString());
                Assert.Equal("Имя слоя: SS_TRAIN_LAYER; цвет: (10, 20, 30)", ops.TrainLayer.ToString());
            }
        }
    }
}
