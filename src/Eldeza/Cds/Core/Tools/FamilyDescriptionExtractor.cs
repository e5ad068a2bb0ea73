/*
 * Writes every family description in a repository to its own text file in the output directory.
 * Each file holds the family type, name and facade id, then a block per property with its ids,
 * names, value type and, for custom enum properties, the allowed values. File names are made
 * filesystem-safe, and duplicate family names get a numeric suffix.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Core.Tools;

[Localizable(false)]
public sealed class FamilyDescriptionExtractor
    : IFamilyDescriptionExtractor
{
    public void ExtractFamiliesToFolder(IResultOutput output, IConcurrentRepository repository, string outputDirectory)
    {
        ThrowIf.Argument.IsNull<string>(outputDirectory);
        ThrowIf.Argument.IsNull<IConcurrentRepository>(repository);
        ThrowIf.Argument.IsNull<IResultOutput>(output);

        // Counts how often each family name has appeared, so repeated names get distinct file
        // names.
        var names = new Dictionary<string, int>();

        using var readConnection = repository.ReadConnection(true);
        // The descriptions are copied into a list while the read connection is open; the
        // connection stays open until the method returns.
        var descriptions = readConnection.FamilyDescriptions.ToList();

        // CreateDirectory does nothing if the directory already exists, and files with matching
        // names are overwritten.
        Directory.CreateDirectory(outputDirectory);

        foreach (var description in descriptions)
        {
            var originalName = description.Name;

            var fileName = MakeValidFileName(originalName + ".txt");
            output.ToOutput(description.Name + " => " + fileName);

            // For three families named "Wall" the files are Wall.txt, Wall_1.txt and Wall_2.txt:
            // the second occurrence reads count 1 and raises it to 2, and the third reads 2.
            if (!names.TryAdd(originalName, 1))
            {
                fileName = MakeValidFileName($"{originalName}_{names[originalName]}.txt");
                names[originalName]++;
            }

            using var writer = new StreamWriter(Path.Combine(outputDirectory, fileName));

            // write name and other generic details
            writer.WriteLine("Type: " + description.FamilyType.Name);
            writer.WriteLine("familyDescriptionName: " + originalName);
            writer.WriteLine($"FacadeId: {description.FacadeId}\n");

            // now write out each property and enum value (if relevant)
            foreach (var property in description.Properties)
            {
                var valueType = property.ValueType;
                writer.WriteLine($"PropertyId: {property.PropertyId}");
                writer.WriteLine("Name: " + property.Name);
                writer.WriteLine("CategoryName: " + property.CategoryName);
                writer.WriteLine("Clarification: " + property.Clarification);

                // Name alone gives only the generic definition, such as List`1, so the type
                // arguments are appended, giving "ValueType: List`1 <String>".
                if (valueType.IsGenericType)
                {
                    string types = string.Join(",", valueType.GenericTypeArguments.Select(t => "<" + t.Name + ">"));
                    writer.WriteLine("ValueType: " + property.ValueType.Name + " " + types);
                }
                else
                {
                    writer.WriteLine("ValueType: " + property.ValueType.Name);
                }

                writer.WriteLine($"ValueTypeDefinitionId: {property.ValueTypeDefinitionId}");

                // Only custom enum properties list their allowed values, one per line.
                if (property.ValueType == typeof(Evos.CommonValueObjects.CustomEnumValue))
                {
                    writer.WriteLine("Values:");
                    foreach (var value in property.RangeValidValues)
                    {
                        writer.WriteLine($"{value}");
                    }
                }

                writer.WriteLine("");
            }
        }
    }

    /// <summary>
    /// Replaces each character that is invalid in a file name with the replacement, so "A/B.txt"
    /// becomes "A_B.txt". Null or empty input returns an empty string.
    /// </summary>
    private static string MakeValidFileName(string name, char replacement = '_')
    {
        if (string.IsNullOrEmpty(name))
            return string.Empty;

        var invalidChars = Path.GetInvalidFileNameChars();
        var stringBuilder = new StringBuilder(name.Length);

        foreach (var currentChar in name)
        {
            stringBuilder.Append(invalidChars.Contains(currentChar) ? replacement : currentChar);
        }

        return stringBuilder.ToString();
    }
}
