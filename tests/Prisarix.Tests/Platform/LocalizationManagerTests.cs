using Prisarix.Platform.Localization;
using Xunit;

namespace Prisarix.Tests.Platform
{
    public class LocalizationManagerTests
    {
        [Fact]
        public void FormatGivesTheDictionaryTextOfEnumArgumentsAndPassesOtherArgumentsThrough()
        {
            var text = LocalizationManager.Format("{0}: {1}, {2}", "Ответ", PlatformLocalizationDictionary.Yes, 5);

            Assert.Equal("Ответ: Да, 5", text);
            Assert.Equal("Нет", PlatformLocalizationDictionary.No.GetLocalizedString());
            Assert.Equal(string.Empty, LocalizationManager.Localize(null));
        }
    }
}
