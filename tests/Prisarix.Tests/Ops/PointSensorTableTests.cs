/*
 * Writes a two-band point sensor table to a temporary file, loads it into a fresh table and looks
 * heights up; the second test loads a table whose file does not exist.
 */
using System;
using System.IO;
using Prisarix.OPS.GostTable;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm's point sensor table (the ceiling-height bands of the standard that give a sensor's zone radius),
    /// saved to its table file and loaded back as the table service loads it.
    /// </summary>
    public sealed class PointSensorTableTests
    {
        [Fact]
        public void A_height_is_looked_up_in_the_band_open_below_and_closed_above_after_the_table_file_round_trip()
        {
            // A fresh name each run; the finally block deletes the file even when an assertion
            // fails.
            string file = Path.Combine(Path.GetTempPath(), "prisarix-point-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                var written = new PointTable(file, "Smoke", "Point smoke sensors", OpsTableEnum.POINT_SMOKE);
                written.AddNewRecord(new PointSensorRecord { HeightFrom = 0, HeightTo = 3.5, ZoneRadius = 6.4 });
                written.AddNewRecord(new PointSensorRecord { HeightFrom = 3.5, HeightTo = 6, ZoneRadius = 6.05 });
                written.Save();

                var table = new PointTable(file, "Smoke", "Point smoke sensors", OpsTableEnum.POINT_SMOKE);
                table.Load();

                Assert.Equal(2, table.RecordList.Count);
                // 3.5 closes the first band, so it takes 6.4. 3.51 falls in the second band, whose
                // top of 6 is also included. The saved ZoneRadius comes back as CoverRadius.
                Assert.Equal(6.4, table.GetValue(3.5).CoverRadius);
                Assert.Equal(6.05, table.GetValue(3.51).CoverRadius);
                Assert.Equal(6.05, table.GetValue(6).CoverRadius);
                // 0 is the open lower end of the first band and 6.01 lies above the last band, so
                // both throw.
                Assert.Throws<RecordNotFoundException>(() => table.GetValue(0));
                Assert.Throws<RecordNotFoundException>(() => table.GetValue(6.01));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void A_table_without_its_file_is_empty_and_refuses_every_height()
        {
            var table = new PointTable(Path.Combine(Path.GetTempPath(), "prisarix-missing-" + Guid.NewGuid().ToString("N") + ".xml"),
                "Heat", "Point heat sensors", OpsTableEnum.POINT_THERMAL);
            // Loading a missing file leaves the table empty rather than throwing.
            table.Load();

            Assert.Empty(table.RecordList);
            Assert.Throws<RecordNotFoundException>(() => table.GetValue(2));
        }
    }
}
