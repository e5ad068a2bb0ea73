/*
 * Line-based readers used by LdtLoader. Each numeric read consumes exactly one line. A field that
 * cannot be read becomes 0 instead of stopping the parse, so later fields are still read from the
 * following lines.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

public static class StringReaderExtension
{
    public static double ReadDouble(this StringReader reader)
    {
        try
        {
            string tmp = reader.ReadLine();
            // An empty line gives 0. Any exception from reading or parsing also gives 0.
            if (tmp == string.Empty)
            {
                return 0;
            }
            return DoubleParser.Parse(tmp);
        }
        catch
        {
            return 0;
        }
    }

    public static int ReadInt(this StringReader reader)
    {
        try
        {
            string tmp = reader.ReadLine();
            if (string.IsNullOrEmpty(tmp))
            {
                return 0;
            }
            return int.Parse(tmp);
        }
        catch
        {
            return 0;
        }
    }

    public static void SkipNItems(this StringReader reader, int n)
    {
        int i = 0;
        while (i < n)
        {
            var line = reader.ReadLine();
            if (line == null)
            {
                break;
            }
            // Counts every piece from the whitespace Split, including empty pieces between
            // repeated spaces. The last line is consumed whole, even if it goes past n.
            i += line.Split().Count();
        }
    }

    public static void SkipNLs(this StringReader reader, int n)
    {
        for (int i = 0; i < n; i++)
        {
            // Stops early at end of text without signalling it.
            if (reader.ReadLine() == null)
            {
                break;
            }
        }
    }
}
