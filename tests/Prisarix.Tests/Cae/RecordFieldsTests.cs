using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The fields the AI gives create_record and edit_record (RecordFields over a table's catalogue fields): a field is
    /// named by its name or title in any case, NAME is the table's one required field, numbers take a point or a comma and
    /// yes/no its words; a field not in the table, given twice, of a value its kind does not read, or a required one left
    /// out or blanked is refused with a code and what the AI may give instead; a record already holding the required
    /// values, look-alike letters alike, is the new record's twin.
    /// </summary>
    public sealed class RecordFieldsTests
    {
        private static readonly Field Designation = new Field("Designation", "Обозначение", typeof(string), "", true);
        private static readonly Field Power = new Field("Power", "Мощность", typeof(double), 0.0, false);
        private static readonly Field Addressable = new Field("Addressable", "Адресный", typeof(bool), false, false);

        [Fact]
        public void Fields_are_read_by_name_or_title_and_faults_are_refused_with_what_to_give()
        {
            var table = Mock.Of<ICatalogTable>(t => t.Name == "FireDetector");
            var catalog = Mock.Of<ICatalog>(c => c.FieldsOf(table) == ImmutableArray.Create<ICatalogField>(Designation, Power, Addressable));
            var fields = RecordFields.Of(catalog, table, "FireDetector");

            var values = fields.Read(Given(("name", " СМК-1 "), ("мощность", "1,5"), ("ADDRESSABLE", "Yes")));
            var record = Mock.Of<IDbObject>();
            values.WriteTo(record);
            Assert.Equal("СМК-1", Designation.Values[record]);
            Assert.Equal(1.5, Power.Values[record]);
            Assert.Equal(true, Addressable.Values[record]);
            Assert.Equal(new[] { "yes", "no" }, fields.OfNewRecord().Single(view => view.Name == "Addressable").Values);

            var unknown = Assert.Throws<ToolFailure>(() => fields.Read(Given(("Цвет", "красный"))));
            Assert.Equal("invalid_argument", unknown.Code);
            Assert.Equal(new[] { "Designation (Обозначение)", "Power (Мощность)", "Addressable (Адресный)" }, unknown.Hints);
            Assert.Contains("given twice", Assert.Throws<ToolFailure>(() => fields.Read(Given(("Power", "1"), ("Мощность", "2")))).Message);
            var notANumber = Assert.Throws<ToolFailure>(() => fields.Read(Given(("Designation", "X"), ("Power", "much"))));
            Assert.Equal("'much' is no number for Мощность", notANumber.Message);
            Assert.Equal(new[] { "yes", "no" }, Assert.Throws<ToolFailure>(() => fields.Read(Given(("Designation", "X"), ("Addressable", "maybe")))).Hints);
            Assert.Contains("is required", Assert.Throws<ToolFailure>(() => fields.Read(Given(("Power", "1")))).Message);
            Assert.Contains("cannot be blank", Assert.Throws<ToolFailure>(() => fields.ReadChanges(Given(("Designation", " ")))).Message);
            // an edit may leave the required fields out
            Assert.Equal("", fields.ReadChanges(Given(("Power", "2"))).Designation);

            // a record of the project holding the designation in Latin look-alikes is the twin of the new one
            var held = Mock.Of<IDbObject>();
            Designation.Values[held] = "CMK-1";
            var project = Mock.Of<ICatalogBase>(b => b.Search(table, CatalogQuery.Any) == new[] { Mock.Of<ICatalogEntry>(e => e.Id == 7 && e.Record == held) });
            Assert.Equal(7, values.TwinIn(project, table).Id);
            Assert.Null(values.TwinIn(project, table, self: 7));
        }

        private static ImmutableArray<CreateRecordField> Given(params (string Field, string Value)[] fields) =>
            fields.Select(field => new CreateRecordField(field.Field, field.Value)).ToImmutableArray();

        // A column of the table: its values per record.
        private sealed class Field : ICatalogField
        {
            public Field(string name, string title, Type type, object @default, bool required)
            {
                Name = name;
                Title = title;
                Type = type;
                Default = @default;
                Required = required;
            }

            public Dictionary<IDbObject, object> Values { get; } = new Dictionary<IDbObject, object>();
            public string Name { get; }
            public string Title { get; }
            public Type Type { get; }
            public object Default { get; }
            public bool Required { get; }
            public object Read(IDbObject record) => Values.TryGetValue(record, out var value) ? value : Default;
            public void Write(IDbObject record, object value) => Values[record] = value;
        }
    }
}
