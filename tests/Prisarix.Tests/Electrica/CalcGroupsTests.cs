using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Prisarix.Electrica;
using Prisarix.ObjectLib.SP130.Enums;
using Prisarix.ObjectLib.SP130.Tables;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The load calculation groups (GxlGroup), which an old project settings file brings back through the binary
    /// formatter (ProjectSettingService.LoadOldProjectSettings): a group's own demand factor table by device count
    /// still answers after that.
    /// </summary>
    public sealed class CalcGroupsTests
    {
        [Fact]
        public void A_group_read_back_from_an_old_settings_file_looks_up_its_own_demand_factor_table()
        {
            var group = new GxlGroup(20, "Насосы") { UseKc = true, UserKcType = SpTableMethod.AsDeviceCountTable };
            group.UserKcTableData = TableFile.SaveToText(typeof(TUserKcRecord),
                new[] { new TUserKcRecord { Arg = 1, Value = 0.9 }, new TUserKcRecord { Arg = 11, Value = 0.7 } });
            Assert.Equal(0.8, group.GetUserKc(6, 0), 9);

            var formatter = new BinaryFormatter();
            using var stream = new MemoryStream();
            formatter.Serialize(stream, group);
            stream.Position = 0;
            var read = (GxlGroup)formatter.Deserialize(stream);

            Assert.Equal(0.8, read.GetUserKc(6, 0), 9);
        }
    }
}
