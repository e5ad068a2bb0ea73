/*
 * Base for the CSV dictionary formats: subclasses supply the delimiter and two delegates, one
 * turning an element into a line and one turning a parsed row into an element. Serialize writes
 * one UTF-8 line per element. Deserialize parses rows with TextFieldParser and keeps each element
 * the delegate doesn't return null for.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace Prisarix.Platform.Localization.Serializers;

public class CsvSerializerT<T>
{
    protected delegate string SaveAction(T dataElem);
    protected delegate T? LoadAction(string[] parts);

    public string Extension => "csv";
    /// <summary>
    /// Subclasses set this in their constructors; it must be set before Deserialize runs.
    /// </summary>
    protected string Delimiters { get; set; } = ",";

    protected void Serialize(string filePath, IEnumerable<T> localizationStrings, SaveAction saveAction)
    {
        using var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
        using var streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
        foreach (var localizationStringInfo in localizationStrings)
        {
            string line = saveAction(localizationStringInfo);
            // The line is written as the SaveAction made it, so quoting a value that holds a
            // delimiter, quote or newline is left to the SaveAction.
            streamWriter.WriteLine(line);
        }
    }

    protected ICollection<T> Deserialize(string filePath, LoadAction loadAction)
    {
        var result = new List<T>();
        // TextFieldParser strips the quotes around fields and reads doubled quotes as one, which
        // undoes Escape.
        var parser = new TextFieldParser(filePath)
        {
            TextFieldType = FieldType.Delimited
        };
        parser.SetDelimiters(Delimiters);

        while (!parser.EndOfData)
        {
            var parts = parser.ReadFields()!;
            var loadedObject = loadAction(parts);
            if ((object?) loadedObject != null)
            {
                result.Add(loadedObject);
            }
        }
        parser.Close();

        return result;
    }

    /// <summary>
    /// Doubles each quote, so a"b becomes a""b; UnEscape reverses it.
    /// </summary>
    protected string Escape(string str)
    {
        return str.Replace("\"", "\"\"");
    }

    protected string UnEscape(string str)
    {
        return str.Replace("\"\"", "\"");
    }

    /// <summary>
    /// Strips at most one quote from each end: "abc" becomes abc, and a lone quote becomes an empty
    /// string.
    /// </summary>
    protected string Prepare(string cell)
    {
        if (cell.StartsWith("\""))
        {
            cell = cell.Remove(0, 1);
        }

        if (cell.EndsWith("\""))
        {
            cell = cell.Remove(cell.Length - 1);
        }

        return cell;
    }   
}
