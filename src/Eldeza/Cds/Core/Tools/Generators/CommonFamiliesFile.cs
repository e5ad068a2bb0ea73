/*
 * Loads an existing static class of static members from a C# source file, if there is one, and
 * writes it back out with new entries added. The constructor parses the usings, the first
 * namespace and class names, and each `public static` member into an ordered list. AddFamily
 * appends new entries keyed by property name. ToString and SaveAs render the usings, a
 * block-scoped namespace and a public static class, with existing members first and new ones
 * after, optionally sorted by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Eldeza.Cds.Core.Tools.Generators;

public class CommonFamiliesFile
{
    /// <summary>
    /// These start as the constructor's defaults and are replaced by the first namespace and class
    /// names found in a parsed file.
    /// </summary>
    private string _namespaceName;
    private string _className;

    private readonly UsingsGenerator _usings = new();
    /// <summary>
    /// Members read from the file keep file order, and _newProperties holds only the entries added
    /// through AddFamily, so duplicate checks must look at both lists.
    /// </summary>
    private readonly List<PropertyDefinition> _existingProperties = new();
    private readonly List<PropertyDefinition> _newProperties = new();

    /// <summary>
    /// Group 1 is the type, group 2 the name and group 3 everything after the name. Singleline lets
    /// group 3 run across newlines, so the input is cut at the member's terminating semicolon
    /// before group 3 is used.
    /// </summary>
    private static readonly Regex PropertyRegex = new Regex(
        @"public\s+static\s+([^\s]+)\s+([^\s{=;]+)\s*(.*)", // Skupi tip, ime i ostatak do ;
        RegexOptions.Compiled | RegexOptions.Singleline);

    public CommonFamiliesFile(string filePath, string defaultNamespaceName, string defaultClassName)
    {
        _namespaceName = defaultNamespaceName;
        _className = defaultClassName;

        // A missing file leaves all lists empty and the defaults in place, so the output then
        // holds only entries added later.
        if (!File.Exists(filePath))
        {
            return;
        }

        var content = File.ReadAllText(filePath);

        ParseFileContent(content);
    }

    private void ParseFileContent(string content)
    {
        foreach (Match match in Regex.Matches(content, @"^using\s+([^;]+);", RegexOptions.Multiline))
            _usings.AddNamespace(match.Groups[1].Value.Trim());

        var nsMatch = Regex.Match(content, @"namespace\s+([^{\s]+)");
        if (nsMatch.Success)
            _namespaceName = nsMatch.Groups[1].Value;

        var classMatch = Regex.Match(content, @"class\s+([^{\s]+)");
        if (classMatch.Success)
            _className = classMatch.Groups[1].Value;

        // The class body is the text between the first '{' after the first occurrence of "class"
        // and the last '}' in the file. If either brace is missing or they are out of order, no
        // members are read.
        int firstBrace = content.IndexOf("class", StringComparison.Ordinal) is var classIndex && classIndex >= 0 ? content.IndexOf('{', classIndex) : -1;
        int lastBrace = content.LastIndexOf('}');
        if (firstBrace != -1 && lastBrace > firstBrace)
        {
            var classContent = content[(firstBrace + 1)..lastBrace];
            int pos = 0;
            while (pos < classContent.Length)
            {
                var match = PropertyRegex.Match(classContent, pos);
                if (!match.Success)
                    break;

                // Braces are counted so that semicolons inside an accessor block are skipped. For
                // `public static Foo Bar { get; } = new();` the ';' after get is at depth 1, so
                // the member ends at the final ';', which is at depth 0.
                int braceCount = 0;
                int end = -1;
                for (int i = match.Index; i < classContent.Length; i++)
                {
                    if (classContent[i] == '{')
                        braceCount++;
                    else if (classContent[i] == '}')
                        braceCount--;
                    else if (classContent[i] == ';' && braceCount == 0)
                    {
                        end = i;
                        break;
                    }
                }

                // A member with no semicolon at depth 0 stops parsing, and nothing after it is
                // read.
                if (end == -1)
                    break;

                var propertyDefinition = classContent[match.Index..end];
                // Matching again on the cut text keeps group 3 limited to this member, giving "{
                // get; } = new()" in the example above. The semicolon is left out, and ToString
                // adds it back.
                var propertyMatch = PropertyRegex.Match(propertyDefinition);
                if (propertyMatch.Success)
                {
                    var typeName = propertyMatch.Groups[1].Value.Trim();
                    var propertyName = propertyMatch.Groups[2].Value.Trim();
                    var initializer = propertyMatch.Groups[3].Value.Trim();

                    _existingProperties.Add(new PropertyDefinition(typeName, propertyName, initializer));
                }

                pos = end + 1;
            }
        }
    }

    public void AddFamily(string familyTypeName, string familyNamespace, string propertyName)
    {
        // A name already present in either list is ignored, so entries read from the file are
        // never replaced and repeated calls add nothing. The namespace is registered only for a
        // genuinely new entry.
        if (_existingProperties.Any(p => p.PropertyName == propertyName) ||
            _newProperties.Any(p => p.PropertyName == propertyName))
        {
            return;
        }

        _usings.AddNamespace(familyNamespace);

        _newProperties.Add(new PropertyDefinition(familyTypeName, propertyName, "{ get; } = new()"));
    }

    public void SaveAs(string filePath, bool orderByName = true)
    {
        File.WriteAllText(filePath, ToString(orderByName));

        Console.WriteLine($" - Saved {filePath}");
    }

    public string ToString(bool orderByName)
    {
        var sb = new StringBuilder();

        sb.AppendLine(_usings.GetUsings());
        sb.AppendLine();

        sb.AppendLine($"namespace {_namespaceName}");
        sb.AppendLine("{");
        // The class is always written as public static inside a block-scoped namespace, whatever
        // form the parsed file used.
        sb.AppendLine($"    public static class {_className}");
        sb.AppendLine("    {");

        // Existing members come first in file order, then new ones in call order. OrderBy is
        // stable, so equal names keep this relative order after sorting.
        var combinedProperties = new List<PropertyDefinition>(_existingProperties);
        combinedProperties.AddRange(_newProperties);

        if (orderByName)
        {
            combinedProperties = combinedProperties.OrderBy(p => p.PropertyName).ToList();
        }

        foreach (var property in combinedProperties)
        {
            // The semicolon is appended here because parsed initializers exclude it.
            sb.AppendLine($"        public static {property.TypeName} {property.PropertyName} {property.Initializer};");
        }

        sb.AppendLine("    }");
        sb.AppendLine("}");

        return sb.ToString();
    }

    private readonly struct PropertyDefinition(string typeName, string propertyName, string initializer)
    {
        public string TypeName { get; } = typeName;
        public string PropertyName { get; } = propertyName;
        public string Initializer { get; } = initializer;
    }
}
