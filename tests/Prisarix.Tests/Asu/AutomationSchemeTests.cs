/*
 * Checks the scheme layout and label placement directly, without the command around them. The
 * first test lays out a document with one section and one device with one AI signal, using fixed
 * text measures. It checks the first sheet's signal numbering, its labels and its single AI part.
 * The second test checks where a label anchored at its top-left corner is written.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The automation scheme (Prisarix.ASU.AddIn), as the command that draws it lays a project's sections out on sheets: the
    /// controller band, a row for the device with its signal, the signal's number and caption, and a part for
    /// each kind of signal.
    /// </summary>
    public sealed class AutomationSchemeTests
    {
        [Fact]
        public void A_devices_signal_is_numbered_and_drawn_under_the_controller_band_on_the_first_sheet()
        {
            var signal = new SchemeSignal(new SchemeSignalKey(1, 1), "Temperature", new SchemeKind("AI", "AI"));
            var device = new SchemeDevice(new SchemeDeviceKey(1, 0, 1, 1), "TE1", "Sensor", false, null, ImmutableArray.Create(signal));
            var document = new AutomationSchemeDocument(new SchemePartKey(SchemePartKind.None, 1), "S1",
                ImmutableArray.Create(new SchemeSection("Sec", ImmutableArray.Create(
                    new SchemeGroup("Node", "", ImmutableArray.Create(device), ImmutableArray.Create("AI"))))));
            // Height 2.5 and 1.75 per character, so "TE1" measures 5.25 wide.
            var text = new SheetText(2.5, t => t.Length * 1.75);

            // No symbols already drawn, so the layout starts from an empty scheme.
            var sheets = AutomationSchemeLayout.Arrange(document, new AutomationSchemeText(text, text), new DrawnScheme(ImmutableArray<DrawnSymbol>.Empty));

            var first = sheets.First();
            Assert.Equal(1, Assert.Single(first.Signals).Number);
            var labels = first.Drawing.Picture.Labels.Select(label => label.Text).ToList();
            Assert.Contains("AI", labels);
            // The signal's number, 1, appears among the labels as the text "1".
            Assert.Contains("1", labels);
            Assert.Contains("Temperature", labels);
            var part = Assert.Single(first.Drawing.Parts);
            Assert.Equal("AI", part.Kind);
            Assert.NotEmpty(part.Picture.Lines);
        }

        [Fact]
        public void A_top_anchored_label_is_written_a_text_height_below_its_point()
        {
            var label = new SchemeLabel(new Point3d(10, 20, 0), "TE1", 2.5, RpAlign.TopLeft);

            // With width 5 and height 2.5, a top-left anchor keeps X at 10 and puts the corner one
            // text height lower: 20 − 2.5 = 17.5.
            var corner = label.CornerOf(5, 2.5);

            // Compared to six decimal places, so floating-point rounding does not fail the test.
            Assert.Equal(10, corner.X, 6);
            Assert.Equal(17.5, corner.Y, 6);
        }
    }
}
