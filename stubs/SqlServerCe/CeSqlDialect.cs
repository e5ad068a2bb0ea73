// Stand-in for SQL Server Compact: turns the SQL Server Compact system statements the parts issue into SQLite ones.
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Rewrites the SQL Server Compact schema queries (INFORMATION_SCHEMA views) and sp_rename into their SQLite
    /// forms; other statements pass unchanged. Parameters stay parameters.
    /// </summary>
    internal static class CeSqlDialect
    {
        private const string TablesView =
            "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\')";

        private static readonly Regex ColumnsOfTable = new Regex(
            @"INFORMATION_SCHEMA\.COLUMNS\s+WHERE\s+TABLE_NAME\s*=\s*(@\w+)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex Tables = new Regex(
            @"INFORMATION_SCHEMA\.TABLES",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex Rename = new Regex(
            @"^\s*(?:EXEC(?:UTE)?\s+)?sp_rename\s+'((?:[^']|'')*)'\s*,\s*'((?:[^']|'')*)'\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>Returns the SQLite statement that does what the given SQL Server Compact statement does.</summary>
        public static string Translate(string commandText)
        {
            if (string.IsNullOrEmpty(commandText))
                return commandText;

            Match rename = Rename.Match(commandText);
            if (rename.Success)
            {
                string oldName = rename.Groups[1].Value.Replace("''", "'");
                string newName = rename.Groups[2].Value.Replace("''", "'");
                return "ALTER TABLE " + QuoteIdentifier(oldName) + " RENAME TO " + QuoteIdentifier(newName) + ";";
            }

            string text = ColumnsOfTable.Replace(commandText, m =>
                "(SELECT name AS COLUMN_NAME, " +
                // SQL Server Compact names the type alone ("nvarchar"); its length is a column of its own
                "lower(trim(CASE WHEN instr(type, '(') > 0 THEN substr(type, 1, instr(type, '(') - 1) ELSE type END)) AS DATA_TYPE, " +
                "dflt_value AS COLUMN_DEFAULT, " +
                "CASE WHEN \"notnull\" = 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, cid + 1 AS ORDINAL_POSITION " +
                "FROM pragma_table_info(" + m.Groups[1].Value + ")) ORDER BY ORDINAL_POSITION");
            return Tables.Replace(text, TablesView);
        }

        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
