using System;
using Moq;
using Prisarix.Data;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The texts of a stand-alone device's signals (ProjectSignalTexts): one row a signal, kept under the
    /// signal's node, unit and connection, changed in place, removed when the text is emptied; a template's node
    /// takes its texts from the template and refuses its own.
    /// </summary>
    public sealed class SignalTextsTests
    {
        [Fact]
        public void A_signals_text_is_kept_in_one_row_changed_in_place_and_removed_when_emptied()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var node = store.Add<DbAsuNodeInstance>(row => row.Element = system);
            var unit = new DbAsuNodeTemplateFieldDevice { UnitId = 1 };
            var signal = new DeviceConnection(node, 0, unit, Mock.Of<IDbObject>(), 0, new DbOpsTrainKitItem { TrainId = 2 });
            var other = signal with { Connection = new DbOpsTrainKitItem { TrainId = 3 } };
            var text = new AsuSignalText("Temperature", new AsuSignalRange("0", "100", "C"), "2-wire");

            model.SignalTexts.SetText(signal, text);
            model.SignalTexts.SetText(signal, text.With(name: "Outdoor temperature"));
            Assert.Equal("Outdoor temperature", model.SignalTexts.TextOf(signal).Name);
            Assert.Equal("C", model.SignalTexts.TextOf(signal).Range.MeasureUnit);
            Assert.Single(store.Rows<DbAsuSignalText>());
            Assert.True(model.SignalTexts.TextOf(other).IsEmpty);

            model.SignalTexts.SetText(signal, AsuSignalText.Empty);
            Assert.Empty(store.Rows<DbAsuSignalText>());
            Assert.True(model.SignalTexts.TextOf(signal).IsEmpty);

            node.Template = new DbAsuNodeTemplate();
            Assert.Throws<ArgumentException>(() => model.SignalTexts.SetText(signal, text));
        }
    }
}
