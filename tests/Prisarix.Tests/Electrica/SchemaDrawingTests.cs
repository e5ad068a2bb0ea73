using System;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Electrica;
using Prisarix.Studio.Forms;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The board's single-line schema drawn into its template drawing (SchemaDwgMaker, as ReportGenerator.GenerateSchema
    /// runs it under a progress bar): a failure while the blocks are inserted reaches the caller, and the template
    /// drawing is closed all the same.
    /// </summary>
    public sealed class SchemaDrawingTests
    {
        [Fact]
        public void A_failure_while_inserting_the_blocks_reaches_the_caller_and_the_template_is_closed()
        {
            var settings = Mock.Of<IProjectSettingService>(s => s.ProjectSettings == new ProjectSettingsContainer());
            var templates = new Mock<IAcadDBSetter>();
            templates.Setup(t => t.OpenDataBase("schema.dwg", false, true)).Returns(ErrCode.eOk);
            // the page's start point, and the frame's block that the template drawing cannot give
            var page = new Mock<IRpPage>();
            page.Setup(p => p.GetWidget("BASE")).Returns(Mock.Of<IRpWidget>(w => w.Position == new Point3d(0, 0, 0)));
            page.Setup(p => p.MakeBlock("schema.dwg", "FRAME", It.IsAny<Point3d>())).Throws(new InvalidOperationException("no block FRAME"));
            var report = new Mock<IAcadReportService>();
            report.Setup(r => r.MakeDocument()).Returns(Mock.Of<IRpDocument>(d => d.MakePageModalSpace(It.IsAny<string>()) == page.Object));
            // the progress bar runs the work in the caller's thread
            var progress = new Mock<IProgressShower>();
            progress.Setup(p => p.Start(It.IsAny<Action<IProgressState>>()))
                .Callback<Action<IProgressState>>(work => work(Mock.Of<IProgressState>())).Returns(true);
            var maker = new SchemaDwgMaker(settings, templates.Object, report.Object, Mock.Of<ICwDatabaseInfo>(),
                Mock.Of<IProgressShowerFactory>(f => f.CreateSynchronousInstance(It.IsAny<ProgressBarOptions>()) == progress.Object));

            var schema = new SchemaModel { DocFrameBlockName = "FRAME" };
            var error = Assert.Throws<InvalidOperationException>(() => maker.Make("schema.dwg", schema));

            Assert.Equal("no block FRAME", error.Message);
            templates.Verify(t => t.CloseDataBase("schema.dwg"), Times.Once);
        }
    }
}
