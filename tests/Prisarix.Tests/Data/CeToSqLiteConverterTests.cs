using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Prisarix.Tests.Data
{
    /// <summary>
    /// The converter of database files to SQLite (Prisarix.CeToSqLiteConverter), started as its program with a database file of the SQL Compact
    /// stand-in: the tables come over with their rows and "id" as their key, into a file beside the source. A file
    /// given that is not there is not opened, as SQL Server Compact opens no missing file: nothing is made for it.
    /// </summary>
    public sealed class CeToSqLiteConverterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-convert-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void A_database_file_given_to_the_program_is_converted_into_a_file_beside_it_with_its_tables_and_rows()
        {
            Directory.CreateDirectory(_folder);
            string source = Path.Combine(_folder, "small.sdf");
            using (var connection = Open(source))
            {
                Run(connection, "create table DbCable (id int not null, Name nvarchar(100), Cores int, Section float, Shielded bit, Note ntext)");
                Run(connection, "insert into DbCable values (1, 'VVG 3x2.5', 3, 2.5, 0, 'copper'), (2, 'FTP 4x2', 8, 0.2, 1, null)");
                Run(connection, "create table DbBox (id int not null, Name nvarchar(50))");
            }

            string converted = Path.ChangeExtension(source, "db");
            string missing = Path.Combine(_folder, "missing.sdf");
            var program = Process.Start(new ProcessStartInfo("mono", "CeToSqLiteConverter.exe \"" + missing + "\" \"" + source + "\"")
            {
                WorkingDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "../../../../../build/CeToSqLiteConverter/bin/Debug/net48")),
                UseShellExecute = false,
            });
            try
            {
                // the program ends on a result box: the file is read once both tables have come over
                var stop = DateTime.UtcNow.AddSeconds(60);
                while (Rows(converted, "DbBox") < 0 || Rows(converted, "DbCable") < 2)
                {
                    Assert.False(program.HasExited && Rows(converted, "DbCable") < 2, "the converter ended without converting");
                    Assert.True(DateTime.UtcNow < stop, "the converter did not convert within a minute");
                    Thread.Sleep(200);
                }
            }
            finally
            {
                if (!program.HasExited)
                {
                    program.Kill();
                }
                program.WaitForExit(5000);
            }

            // the files are converted in the order given: the missing one was left as it was
            Assert.False(File.Exists(missing), "an empty database was made for the missing file");
            Assert.False(File.Exists(Path.ChangeExtension(missing, "db")), "the missing file was converted");
            using (var connection = Open(converted))
            using (var read = new SQLiteCommand("select Name, Cores, Section from DbCable order by id", connection).ExecuteReader())
            {
                Assert.True(read.Read());
                Assert.Equal("VVG 3x2.5", read.GetString(0));
                Assert.Equal(3, Convert.ToInt32(read.GetValue(1)));
                Assert.Equal(2.5, Convert.ToDouble(read.GetValue(2)));
                Assert.True(read.Read());
                Assert.Equal("FTP 4x2", read.GetString(0));
                Assert.False(read.Read());
            }
            using (var connection = Open(converted))
            using (var key = new SQLiteCommand("select name from pragma_table_info('DbCable') where pk = 1", connection).ExecuteReader())
            {
                Assert.True(key.Read());
                Assert.Equal("id", key.GetString(0));
            }
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        private static SQLiteConnection Open(string file)
        {
            var connection = new SQLiteConnection("Data Source=" + file);
            connection.Open();
            return connection;
        }

        private static void Run(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        // The rows of a table of the converted file, or -1 while the file or the table is not there yet.
        private static long Rows(string file, string table)
        {
            if (!File.Exists(file))
            {
                return -1;
            }
            try
            {
                using (var connection = new SQLiteConnection("Data Source=" + file + ";Read Only=True"))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("select count(*) from " + table, connection))
                    {
                        return (long)command.ExecuteScalar();
                    }
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }
    }
}
