/*
 * Holds the bracketed placeholder tokens and the text templates for generated C# family definition
 * classes. Each token marks a slot in ClassTemplate or PropertyTemplate, and GetPropertiesIndent
 * measures the spaces before the properties slot.
 */
using System;
using System.Linq;

namespace Eldeza.Cds.Core.Tools.Generators;

internal static class FamilyDefinitionsGeneratorConstants
{
    public const string Usings = "[%usings%]";

    public const string Namespace = "[%namespace%]";

    public const string ClassName = "[%classname%]";

    public const string DefinitionId = "[%DefinitionId%]";

    public const string Properties = "[%properties%]";

    public const string Name = "[%Name%]";

    public const string PropertyCSharpName = "[%PropertyCSharpName%]";

    public const string PropertyHumanName = "[%PropertyHumanName%]";

    public const string PropertyType = "[%PropertyType%]";

    public const string PropertyId = "[%PropertyId%]";

    public const string PropertyCategoryName = "[%PropertyCategoryName%]";

    public const string PropertyClarification = "[%PropertyClarification%]";

    /// <summary>
    /// The token sits right after the clarification's closing quote, so whatever replaces it must
    /// start with its own comma or be empty to keep the argument list valid.
    /// </summary>
    public const string PropertyRangeValidValues = "[%rangevalidvalues%]";

    /// <summary>
    /// The raw string drops the indentation of its closing quotes, so the properties slot ends up
    /// eight spaces in.
    /// </summary>
    public const string ClassTemplate = """
                                        [%usings%]

                                        namespace [%namespace%]
                                        {
                                            [PublicAPI]
                                            [FamilyDefinitionId("[%DefinitionId%]")]
                                            public sealed class [%classname%] : FamilyDefinitionBase
                                            {
                                                public [%classname%]()
                                                {
                                                    Initialize();
                                                }

                                                protected override string FamilyName => "[%Name%]";
                                                [%properties%]
                                            }
                                        }
                                        """;

    public const string PropertyTemplate = """
                                           public ICdsPropertyDescription<[%PropertyType%]> [%PropertyCSharpName%] { get; } = new CdsPropertyDescription<[%PropertyType%]>(
                                                       "[%PropertyId%]",
                                                       "[%PropertyHumanName%]",
                                                       "[%PropertyCategoryName%]",
                                                       "[%PropertyClarification%]"[%rangevalidvalues%]);
                                           """;


    public static int GetPropertiesIndent()
    {
        // Lines are split on Environment.NewLine; if the template's line breaks differ, the whole
        // template comes back as one line and the prefix check below yields 0.
        string? line = ClassTemplate.Split([Environment.NewLine], StringSplitOptions.None)
            .FirstOrDefault(line => line.Contains(Properties, StringComparison.InvariantCulture));

        if (line is null)
        {
            return 0;
        }

        int indexOfUsingStatement = line.IndexOf(Properties, StringComparison.InvariantCulture);

        string indent = line.Substring(0, indexOfUsingStatement);

        // Only a prefix made entirely of spaces counts, and tabs or any other text before the
        // token give 0. For ClassTemplate the prefix is eight spaces, so the result is 8.
        if (indent.All(c => c == ' '))
        {
            return indent.Length;
        }

        return 0;
    }
}
