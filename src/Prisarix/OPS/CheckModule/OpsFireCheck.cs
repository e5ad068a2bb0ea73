/*
 * Groups the fire alarm network checks under one parent node. The constructor builds the fire
 * zones from the net once, before any child is made. It hands that same zones result to all ten
 * child checks, so the algorithm checks and the zone checks all judge one shared zone set.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule.FireCheck;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверки сети пожарной сигнализации
    /// </summary>
    internal sealed class OpsFireCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsFireCheck(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиСетиПожарнойСигнализации);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиСетиПожарнойСигнализации);

            // Zones are built when this check is constructed, so they reflect the net as it stood
            // at construction time.
            var zoneBuilder = new OpsFireZoneBuilder();
            var zones = zoneBuilder.BuildFireZones(net);

            // The checks for algorithms A, B and C come first, followed by the zone checks.
            AddChildCheck(new OpsAlgorithmACheck(net, zones));
            AddChildCheck(new OpsAlgorithmBCheck(net, zones));
            AddChildCheck(new OpsAlgorithmCCheck(net, zones));

            AddChildCheck(new OpsFireZoneChecker(net, zones));
            AddChildCheck(new OpsFireZoneLimitChecker(net, zones));
            AddChildCheck(new OpsNotAddressRadialSlotSocketFireZoneCheck(net, zones));
            AddChildCheck(new OpsAddressSlotSocketFireZoneCheck(net, zones));
            AddChildCheck(new OpsSingleRoomMaxSquareFireZoneCheck(net, zones));
            AddChildCheck(new OpsComplexRoomsMaxSquareFireZoneCheck(net, zones));
            AddChildCheck(new OpsNotifiersBelongToFireZoneCheck(net, zones));
        }
    }
}
