/*
 * Drives find_catalog through the BridgeTools handler table, with the catalog replaced by mocks:
 * one database named project whose search of the material table returns three cable-tray records
 * whatever the query. Since the mock does no filtering, the first test checks only what the tool
 * does with the rows it gets back: the limit, the more flag, the fields of a record, the refused
 * arguments and the notes when nothing comes back. The second test calls CatalogQuery.Matches
 * directly, so the search text's rules are checked without any database.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.Db.DbMaterialSets;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The assistant's catalog (Prisarix.ASU.Assistant) as find_catalog reads it through the bridge's tool table: records of the kind
    /// asked for from every database, at most the limit with a mark that more are left, a limit out of range or an
    /// unknown kind refused, and notes on the filters when nothing is found. Then the search text's rules the
    /// databases match by: endings of Russian words dropped, look-alike letters of both alphabets one, model codes
    /// kept whole, every word found somewhere, the maker in the record or the database's title.
    /// </summary>
    public sealed class AssistantCatalogTests
    {
        [Fact]
        public void Find_catalog_lists_up_to_the_limit_marks_more_refuses_bad_arguments_and_notes_the_filters_of_an_empty_search()
        {
            // Single both fetches the material table and asserts that exactly one table has that
            // kind.
            var materials = CatalogTable.OfKind("material").Single();
            // Three records with ids 1 to 3, one more than the first limit below, so that a
            // leftover exists.
            var rows = Enumerable.Range(1, 3).Select(id => Entry(id, new DbCaeMaterialUtility
            {
                DbSpecDescription = "Cable tray " + id, Manufacturer = "Tray works", MeasureUnits = "m",
            })).ToList();
            var project = new Mock<ICatalogBase>();
            project.Setup(b => b.Name).Returns("project");
            // Only the material table is set up; a search of any other table gets Moq's default
            // result, which is why the sensor search further down lists nothing.
            project.Setup(b => b.Search(materials, It.IsAny<CatalogQuery>())).Returns(rows);
            var catalog = new Mock<ICatalog>();
            catalog.Setup(c => c.Bases).Returns(ImmutableArray.Create(project.Object));
            var find = Tools()["find_catalog"];
            var context = new AssistantContext(new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default), catalog.Object, "Project 1");

            // Three rows against a limit of 2: two are listed and more is true. The empty query
            // narrows nothing, since the mocked search ignores it.
            var found = find(context, Args(new { query = "", kind = "material", limit = 2 }));
            Assert.True(found.GetProperty("more").GetBoolean());
            var first = found.GetProperty("items")[0];
            // The ref joins the database name project, CaeMaterialUtility and the entry's Id 1
            // with slashes, and the summary is built from MeasureUnits "m".
            Assert.Equal(("project/CaeMaterialUtility/1", "Cable tray 1", "Tray works", "counted in m"),
                (first.GetProperty("ref").GetString(), first.GetProperty("naming").GetString(),
                 first.GetProperty("manufacturer").GetString(), first.GetProperty("summary").GetString()));
            // Exactly as many rows as the limit leaves none over, so more is false.
            Assert.False(find(context, Args(new { query = "", kind = "material", limit = 3 })).GetProperty("more").GetBoolean());

            // A limit of 0 is out of range and fails with a ToolFailure instead of giving an empty
            // list.
            Assert.Equal("invalid_argument", Assert.Throws<ToolFailure>(() => find(context, Args(new { query = "", limit = 0 }))).Code);
            // An unknown kind is refused, and its hints list the known kinds, material among them.
            var kind = Assert.Throws<ToolFailure>(() => find(context, Args(new { query = "", kind = "pump" })));
            Assert.Equal("invalid_argument", kind.Code);
            Assert.Contains("material", kind.Hints);

            // Nothing can come back for sensor, so the reply carries two notes on the filters, the
            // second ending with the names of the databases searched, here only project.
            var none = find(context, Args(new { query = "tray works", kind = "sensor", manufacturer = "Acme" }));
            Assert.Empty(none.GetProperty("items").EnumerateArray());
            var notes = none.GetProperty("notes").EnumerateArray().Select(note => note.GetString()).ToList();
            Assert.Equal(2, notes.Count);
            Assert.EndsWith("the databases are project", notes[1]);
        }

        [Fact]
        public void A_query_finds_words_in_any_form_and_alphabet_keeps_model_codes_and_needs_every_word_and_the_maker()
        {
            // Matches gets the record's texts, no record manufacturer (null), the database's file
            // name and its title, so a maker can only be met by the title "Base of devices".
            bool Finds(string query, string maker, params string[] texts) =>
                CatalogQuery.Of(query, maker).Matches(texts, null, "base.db", "Base of devices");

            // The plural query датчики finds the singular Датчик, because word endings are dropped
            // before comparing; ТСМ is an extra text that no query word needs.
            Assert.True(Finds("датчики температуры", "", "Датчик температуры", "ТСМ"));
            // The query is written in Cyrillic Р and Т and the record in Latin Pt, with different
            // letter case too, and it still matches, so look-alike letters of both alphabets count
            // as one.
            Assert.True(Finds("РТ100", "", "Sensor Pt100"));
            // The code PT-100A is matched whole across alphabets, while РТ-100Б differs only in
            // its last letter and is not found, so a model code's final letter is not dropped as
            // an ending.
            Assert.True(Finds("РТ-100А", "", "Термометр PT-100A"));
            Assert.False(Finds("РТ-100А", "", "Термометр РТ-100Б"));
            // The two words may sit in different texts of one record, but a record lacking either
            // word fails the whole query.
            Assert.True(Finds("датчик давления", "", "Датчик", "давления воды"));
            Assert.False(Finds("датчик давления", "", "Датчик температуры"));
            // An empty query matches any texts. The maker "devices" is met by the database title,
            // while "Acme" is met by nothing.
            Assert.True(Finds("", "devices", "anything"));
            Assert.False(Finds("", "Acme", "anything"));
            // With a record manufacturer given, the maker is found inside it regardless of case:
            // acme matches ACME Ltd.
            Assert.True(CatalogQuery.Of("", "acme").Matches(new[] { "anything" }, "ACME Ltd", "base.db", "Base"));
        }

        /// <summary>
        /// A mocked catalog entry with the given Id and record, both set up by Moq's LINQ to Mocks.
        /// </summary>
        private static ICatalogEntry Entry(int id, Prisarix.Data.IDbObject record) =>
            Mock.Of<ICatalogEntry>(entry => entry.Id == id && entry.Record == record);

        /// <summary>
        /// The handler table that BridgeTools builds, keyed by tool name; the services it is given
        /// are bare mocks plus IdleCad.Work.
        /// </summary>
        private static Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<string, System.Func<AssistantContext, JsonElement, JsonElement>> Tools() =>
            new BridgeTools(Mock.Of<IProjectCheckSettings>(), Mock.Of<ICadPlans>(), Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(), IdleCad.Work).Handlers;

        /// <summary>
        /// Serializes an anonymous object with its property names as written, which are the
        /// argument names the tools read.
        /// </summary>
        private static JsonElement Args(object args) => JsonSerializer.SerializeToElement(args);
    }
}
