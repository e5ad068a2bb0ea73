/*
 * Checks that the minimum-load caption of a power calculation result uses the minimum-load message
 * with the minimum section's number.
 */
using Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The captions of the maximum- and minimum-load sections of a power calculation result.
    /// </summary>
    public class LoadSectionTextTests
    {
        [Fact]
        public void TheMinimumLoadSectionIsNamedByTheMinimumLoadMessage()
        {
            // The maximum and minimum numbers differ, so the caption shows which one it uses.
            var result = new ScsPwCalcResult { MaxLoadSectionNumber = "2", MinLoadSectionNumber = "5" };

            string text = new PropertyBuilder.MinLoadSectionText(result).Text;

            Assert.Equal(string.Format(WireCommonLocalizationDictionary.MinLoadSectionIsFind.GetLocalizedString(), "5"), text);
            // This rules out the maximum-load message formatted with the same number.
            Assert.NotEqual(string.Format(WireCommonLocalizationDictionary.MaxLoadSectionIsFind.GetLocalizedString(), "5"), text);
        }
    }
}
