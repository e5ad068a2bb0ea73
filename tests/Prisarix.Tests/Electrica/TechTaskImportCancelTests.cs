using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Electrica;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// Cancelling the technical task's spreadsheet import (AdvancedExcelTechTaskImporter, as the imported objects' editing
    /// window drives it): before each edit of a field the window has its value saved, and cancelling gives every field
    /// the user edited the value it had before its first edit; the window's tree lists an existing entry with a changed
    /// field under the updated positions. The importer takes the technical task service from the platform's container,
    /// so the tests run in the collection of the tests that set it.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class TechTaskImportCancelTests
    {
        [Fact]
        public void Cancelling_gives_each_edited_field_its_value_before_the_first_edit()
        {
            var values = new Dictionary<string, string> { ["NameTe"] = "Насос", ["Power"] = "5" };
            var type = new Mock<IItemType>();
            type.SetupGet(t => t.ItemPropertes).Returns(values.Keys.Select(name =>
            {
                var property = new Mock<IItemProperty>();
                property.SetupGet(p => p.Name).Returns(name);
                property.SetupGet(p => p.PropertyType).Returns(typeof(string));
                property.Setup(p => p.GetPropertyValue(It.IsAny<object>())).Returns(() => values[name]);
                property.Setup(p => p.SetPropertyValue(It.IsAny<object>(), It.IsAny<object>())).Callback<object, object>((_, v) => values[name] = (string)v);
                return property.Object;
            }).ToList());
            AdvancedExcelImporter importer;
            using (new PlatformJoin(Type.EmptyTypes, (typeof(ITechTaskServiceR2), Mock.Of<ITechTaskServiceR2>())))
                importer = (AdvancedExcelImporter)Activator.CreateInstance(
                    typeof(ITechTaskServiceR2).Assembly.GetType("Prisarix.Electrica.TechTask.AdvancedExcelTechTaskImporter", true), type.Object);
            // the caches as the importer's result window starts with them, for an entry without conflicts
            importer.GetType().GetField("ChangedFieldsCache", BindingFlags.Instance | BindingFlags.NonPublic)!
                .SetValue(importer, new Dictionary<object, List<ImportConflictField>>());
            var equipment = new Mock<IItem>();
            var imported = new ImportedObject(new ImportObjectStatus { ObjectStatus = ImportObjectType.Update }, equipment.Object);
            var save = typeof(AdvancedExcelImporter).GetMethod("SaveCurrentFieldsValues", BindingFlags.Instance | BindingFlags.NonPublic)!;
            void Edit(string field, string value)
            {
                save.Invoke(importer, new object[] { new[] { imported }, field });
                values[field] = value;
            }

            Edit("NameTe", "Вентилятор");
            Edit("Power", "7");
            Edit("NameTe", "Компрессор");
            var root = new ItemCompositeSingleImage();
            ((ICollection<IItem>)root.Children).Add(imported);
            importer.CancelImport(root);

            Assert.Equal(("Насос", "5"), (values["NameTe"], values["Power"]));
        }

        [Fact]
        public void An_existing_entry_with_a_changed_field_is_listed_under_the_updated_positions()
        {
            var type = new Mock<IItemType>();
            type.SetupGet(t => t.ItemPropertes).Returns(new List<IItemProperty>());
            var container = new TeContainerR2();
            AdvancedExcelImporter importer;
            using (new PlatformJoin(Type.EmptyTypes, (typeof(ITechTaskServiceR2), Mock.Of<ITechTaskServiceR2>(s => s.TeContainer == container))))
            {
                importer = (AdvancedExcelImporter)Activator.CreateInstance(
                    typeof(ITechTaskServiceR2).Assembly.GetType("Prisarix.Electrica.TechTask.AdvancedExcelTechTaskImporter", true), type.Object);
                importer.ImportProfile = new TechTaskImportProfile(type.Object, new TechnicalEquip[0], importer);
            }
            // an existing entry as the profile lists one whose imported power differs from its own
            var changed = new ImportedObject(new ImportObjectStatus { ObjectStatus = ImportObjectType.Update, IsConflicted = true }, Mock.Of<IItem>());
            ((TechTaskImportProfile)importer.ImportProfile).ObjectsToImportCache = new Dictionary<ImportedObject, List<ImportConflictField>>
            {
                [changed] = new List<ImportConflictField> { new ImportConflictField { DbFieldName = "Power", OldValue = "5", NewValue = "7" } },
            };

            var roots = (List<ItemComposite>)importer.GetType().GetMethod("CreateRoots", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(importer, null);

            Assert.Same(changed, Assert.Single(Assert.Single(roots).Children));
        }
    }
}
