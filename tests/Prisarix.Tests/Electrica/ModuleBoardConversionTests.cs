/*
 * Runs one module board, held in a mocked typed source, through the converter and checks that a
 * board record gets its URL, voltage, rated current, short-circuit value and classifier code, and
 * that the module's record is removed. A progress shower that runs its work at once makes the
 * conversion finish before the asserts.
 */
using System;
using System.Collections.Generic;
using Moq;
using Prisarix.Data;
using Prisarix.Graphic.Db.Tests;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Studio.Forms;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

#pragma warning disable CS0612 // the legacy module board is obsolete: it is what the converter reads

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The converter of a database's legacy module boards (DbElModuleBoardShellBanConverter): each module board becomes a
    /// board record with its data, and the module board's record is removed.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class ModuleBoardConversionTests
    {
        [Fact]
        public void A_converted_module_board_keeps_its_url_electrical_ratings_and_classifier_code()
        {
            var legacy = new Mock<IDataObject>();
            legacy.SetupGet(o => o.Object).Returns(new DbElModuleBoard
            {
                DbName = "ЩРн-12", Url = "http://example.com/board", DbVoltage = 380, DbInom = 63, ShockIkz = 6, DbClassificatorCode = "2.1.4",
            });
            var board = new DbElBoard();
            var boards = new Mock<IDataTypedSource>();
            // Every record the converter adds wraps this same board, so its fields can be read
            // afterwards.
            boards.Setup(b => b.AddNewDataObject()).Returns(Mock.Of<IDataObject>(o => o.Object == board));
            // Mocked defaults let the chained data-source lookup below be set up.
            var modules = new Mock<IDataTypedSource> { DefaultValue = DefaultValue.Mock };
            modules.SetupGet(m => m.DataObjects).Returns(new DataObjectsCollection(new List<IDataObject> { legacy.Object }));
            modules.Setup(m => m.DataSource.DataTypedSources[typeof(DbElBoard)]).Returns(boards.Object);
            var shower = new Mock<IProgressShower>();
            shower.Setup(s => s.Start(It.IsAny<Action<IProgressState>>())).Callback<Action<IProgressState>>(work => work(Mock.Of<IProgressState>()));
            var progress = Mock.Of<IProgressShowerFactory>(f => f.CreateInstance(It.IsAny<ProgressBarOptions>()) == shower.Object);

            // The progress factory is joined to the platform only for the conversion.
            using (new PlatformJoin(Type.EmptyTypes, (typeof(IProgressShowerFactory), progress)))
                new DbElModuleBoardShellBanConverter().Convert(modules.Object);

            // Without a count, Verify only needs the removal to happen at least once.
            modules.Verify(m => m.RemoveDataObject(legacy.Object));
            Assert.Equal(("http://example.com/board", 380.0, 63.0, 6.0, "2.1.4"),
                (board.Url, board.DbVoltage, board.DbInom, board.ShockIkz, board.DbClassificatorCode));
        }
    }
}
