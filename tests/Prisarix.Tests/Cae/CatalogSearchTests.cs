using Prisarix.CAE.AiBridge.Catalog;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The search of the AI's find_catalog in the open databases (CatalogQuery, which every catalogue base's search asks
    /// for each record): every word the AI gives must be in the record's texts, a Russian word in any case or ending
    /// (stems of at least four letters), Latin and Cyrillic look-alike letters alike; a maker named must be in the record's
    /// maker or in the name or title of its database.
    /// </summary>
    public sealed class CatalogSearchTests
    {
        private static readonly string[] Detector = { "ИП 212-45", "Извещатель пожарный дымовой", null };

        [Fact]
        public void Words_match_in_any_ending_and_look_alike_letters_and_the_maker_in_the_record_or_its_database()
        {
            Assert.True(Matches("дымовые извещатели", null, Detector, null));
            Assert.True(Matches("ИЗВЕЩАТЕЛЮ", null, Detector, null));
            // "IP" in Latin letters is not the Cyrillic "ИП", but Latin "CMK" is the Cyrillic "СМК"
            Assert.False(Matches("IP 212", null, Detector, null));
            Assert.True(Matches("cmk", null, new[] { "СМК-1", "Извещатель охранный магнитоконтактный" }, null));
            // a stem shorter than four letters keeps its ending: "дымы" is not "дым"
            Assert.False(Matches("дымы", null, new[] { "Датчик дым" }, null));
            Assert.False(Matches("дымовой тепловой", null, Detector, null));
            Assert.True(Matches("", null, Detector, null));

            Assert.True(Matches("извещатель", "рубеж", Detector, "ООО \"Рубеж\""));
            Assert.True(Matches("извещатель", "Rubezh", Detector, null));
            Assert.False(Matches("извещатель", "Болид", Detector, "ООО \"Рубеж\""));
        }

        private static bool Matches(string words, string maker, string[] texts, string recordMaker) =>
            CatalogQuery.Of(words, maker).Matches(texts, recordMaker, "Rubezh.db", "Рубеж: извещатели");
    }
}
