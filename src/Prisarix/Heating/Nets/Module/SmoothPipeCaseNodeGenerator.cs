/*
 * Supplies the node item and display name for smooth pipe case devices. The name fills a localized
 * format with pipe count, primary pipe length and diameter. Other device types get an empty name,
 * and a missing primary pipe record gives diameter 0.
 */
using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Module
{
    internal class SmoothPipeCaseNodeGenerator : IHtDeviceNodeGenerator
    {
        public HtDeviceNodeItemBase GenerateHtDeviceNode()
        {
            return new HtSmoothPipeCaseDeviceNodeItem();
        }

        public string GenerateName(HeatingReDrawableDevice device)
        {
            if (!(device is SmoothPipesCase smoothPipesCase))
                return string.Empty;
            return string.Format(HtNetsLocalizationDictionary.N__0_Шт_L__1_М_Диам__2_Мм.GetLocalizedString(),
                smoothPipesCase.PipesCount, smoothPipesCase.PrimaryPipeLength,
                smoothPipesCase.DbPrimaryPipe?.Diameter ?? 0.0);
        }
    }
}
