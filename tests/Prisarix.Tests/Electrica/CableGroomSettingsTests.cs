using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica project's cable grooming settings (CableGroomSettingsContainer), which the cable laying reads
    /// from the shared grooming settings of each canal kind: the routing mode reaches all three kinds, and the box,
    /// tray and tube fills are kept apart.
    /// </summary>
    public sealed class CableGroomSettingsTests
    {
        [Fact]
        public void The_routing_mode_reaches_every_canal_kind_and_each_kinds_fill_is_its_own()
        {
            var settings = new CableGroomSettingsContainer();
            settings.SetDefaultValues();
            try
            {
                settings.MaxCanalFill = 40;
                settings.MaxGutterFill = 60;
                settings.MaxTubeFill = 70;
                settings.GroomingType = GroomingMethodEnum.PUE;

                Assert.Equal(40, settings.MaxCanalFill);
                Assert.Equal(60, settings.MaxGutterFill);
                Assert.Equal(70, settings.MaxTubeFill);
                foreach (var kind in new[] { ScsCanalTypeEnum.CABLE, ScsCanalTypeEnum.GUTTER, ScsCanalTypeEnum.TUBE })
                    Assert.Equal(GroomingMethodEnum.PUE, GroomingSettingsStorage.Instance.GetGroomingSettings(kind).GroomingMethod);
            }
            finally
            {
                settings.SetDefaultValues();
            }
        }
    }
}
