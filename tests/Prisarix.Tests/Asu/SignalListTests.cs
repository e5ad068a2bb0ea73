using System.Linq;
using Prisarix.ASU.AddIn.Reports.SignalList;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The signal list report (Prisarix.ASU.AddIn) as its collector reads it from the project model: one section a cabinet under
    /// the cabinet's caption (position and element number), each cabinet's own sheet, and no black-box section
    /// while every signal has its place.
    /// </summary>
    public sealed class SignalListTests
    {
        [Fact]
        public void The_list_has_a_captioned_section_and_a_sheet_for_each_cabinet_in_project_order_and_no_black_box_section()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var block = model.Systems.AddElement(SystemElementKind.TerritorialBlock, system);
            var first = model.Cabinets.Add(block);
            var second = model.Cabinets.Add(system);

            var list = model.SignalList();

            Assert.All(list.Records, record => Assert.True(record.IsCaption));
            Assert.Equal(new[]
            {
                second.Position + " " + model.Systems.FullNumber(system),
                first.Position + " " + model.Systems.FullNumber(block),
            }, list.Records.Select(record => record.Tag));
            Assert.Equal(new[] { second.Position, first.Position }, list.Children.Select(sheet => sheet.Name));
            Assert.All(list.Children, sheet => Assert.Empty(sheet.Records));
        }
    }
}
