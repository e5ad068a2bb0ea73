/*
 * Entry point that turns the command-line arguments into a DatabaseConverterMode and passes the
 * same arguments to DatabaseConverter.Run.
 */
#region --- Using directives
using System;
using System.Windows.Forms;
#endregion

namespace Prisarix.CeToSqLiteConverter
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // No arguments means a file dialog. A single "file" or "folder", in any letter case,
            // picks a dialog mode. Any other arguments, including a single path, are converted as
            // files.
            DatabaseConverterMode mode = DatabaseConverterMode.Files;
            if (args == null || args.Length == 0)
            {
                mode = DatabaseConverterMode.SelectFile;
            }

            if (args != null && args.Length == 1)
            {
                if (args[0]?.ToLower() == "file")
                    mode = DatabaseConverterMode.SelectFile;
                if (args[0]?.ToLower() == "folder")
                    mode = DatabaseConverterMode.SelectFolder;

            }

            var converter = new DatabaseConverter(mode);
            converter.Run(args);
        }
    }
}
