/*
 * One table file is written into a temporary user data folder. The table service is built over the
 * test host's user data, message list and no-op table editor, then initialized and activated
 * before any table is read. Dispose removes the folder after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130;
using Prisarix.SP130;
using Prisarix.Studio.Utils;
using Prisarix.Tests.Host;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The coefficient tables of the standard that the load calculations read, loaded by their table service from the
    /// Sp31_110_Data folder of the user data path when the module platform activates it.
    /// </summary>
    public sealed class Sp130TablesTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each run's files apart from every other run's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-sp130-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void A_demand_factor_is_interpolated_between_the_rows_of_its_table_file_and_the_empty_tables_are_reported()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Sp31_110_Data"));
            // Two rows: argument 5 gives 0.8 and argument 15 gives 0.6.
            TableFile.Save(typeof(T6_9Record), new[] { new T6_9Record { Arg = 5, Value = 0.8 }, new T6_9Record { Arg = 15, Value = 0.6 } },
                Path.Combine(_folder, "Sp31_110_Data", "T6_9_1_100-85.xml"));
            var messages = new List<string>();
            var service = new TableService(new HostServices.UserData(_folder), new HostServices.Messages(messages),
                new HostServices.NoTableEditor());

            service.Initialize();
            service.Activate();

            // Argument 10 lies halfway between the rows, giving (0.8 + 0.6) / 2 = 0.7; argument 5
            // hits a row exactly.
            Assert.Equal(0.7, service.T6_9_1.GetValue(10), 9);
            Assert.Equal(0.8, service.T6_9_1.GetValue(5), 9);
            // T6_9_2 has no file, so it reads 0.
            Assert.Equal(0, service.T6_9_2.GetValue(10));
            // Looking a table up by its enum returns the same instance as its property.
            Assert.Same(service.T6_6_1, service.GetTable(SpTableEnum.SP_T_6_6_1));
            Assert.DoesNotContain(messages, message => message.Contains("T6_9_1_100-85.xml"));
            // Only the missing file is named in the messages; the loaded one is not.
            Assert.Contains(messages, message => message.Contains("T6_9_2_84-75.xml"));
        }

        public void Dispose()
        {
            // xUnit calls Dispose after the test, and the delete is recursive so the subfolder and
            // its file go too.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
