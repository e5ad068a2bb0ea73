using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Eldeza.Cds.Core.Tools.Generators;

public sealed class ValidNameGenerator
{
    private readonly ValidNameGeneratorConfig _config;
    private readonly HashSet<string> _generatedNames = new();

    public ValidNameGenerator(ValidNameGeneratorConfig config)
    {
        _config = config;
    }

    /// <summary>
    /// Turns arbitrary text into a PascalCase C# identifier plus the configured suffix, e.g. "IFoo
    /// bar" gives "FooBar" when RemoveI is set. Throws when nothing usable remains.
    /// </summary>
    public string GenerateValidName(string inputName)
    {
        if (string.IsNullOrWhiteSpace(inputName))
        {
            throw new ArgumentException("Empty input name in ValidNameGenerator.GenerateValidName");
        }

        // Drops any leading "I", not only an interface prefix, so "Item" becomes "Tem".
        if (_config.RemoveI && inputName.StartsWith("I", StringComparison.InvariantCulture))
        {
            inputName = inputName.Substring(1);
        }

        string pascalCaseName = SanitizeAndConvertToPascalCase(inputName);

        if (string.IsNullOrEmpty(pascalCaseName))
        {
            throw new ArgumentException("Input name does not appear to contain any characters that could be used for generating a valid name in ValidNameGenerator.GenerateValidName");
        }

        // If the name just starts with a number, then prepend a 'N' in front of it since C# identifiers must not start
        // with a number.
        if (char.IsDigit(pascalCaseName[0]))
        {
            pascalCaseName = "N" + pascalCaseName;
        }

        // Uniqueness is tracked before the suffix is appended, so names differing only by suffix
        // count as duplicates.
        string generatedName = pascalCaseName;

        // Enforce name uniqueness only when the config asks for it
        if (_generatedNames.Contains(generatedName) && _config.ThrowExceptionOnDuplicates)
        {
            throw new InvalidOperationException($"Generated name '{generatedName}' is not unique.");
        }

        // Duplicates are still recorded when not throwing, so the same name is returned again
        // unchanged.
        _generatedNames.Add(generatedName);

        return generatedName + _config.Suffix;
    }

    /// <summary>
    /// First pass strips non-alphanumerics and capitalizes each word start; second pass collapses
    /// runs of three or more capitals, e.g. "HTTPServer" gives "HttpServer", keeping the capital
    /// that starts the next word.
    /// </summary>
    private static string SanitizeAndConvertToPascalCase(string input)
    {
        StringBuilder pascalCaseBuilder = new();
        bool capitalizeNext = true;
        char prevChar = '\0'; // Initialize to a char that will never be uppercase

        for (int i = 0; i < input.Length; i++)
        {
            char currentChar = input[i];
            if (char.IsLetterOrDigit(currentChar))
            {
                if (capitalizeNext)
                {
                    pascalCaseBuilder.Append(char.ToUpper(currentChar, CultureInfo.InvariantCulture));
                    capitalizeNext = false;
                }
                else if (char.IsUpper(currentChar))
                {
                    // If the current character is uppercase and the previous character is lowercase, keep it
                    // uppercase. Similarly, if the current character is uppercase and the next character is
                    // lowercase, keep it uppercase.
                    bool upperCasePreservationNeeded = char.IsLower(prevChar) || (i + 1 < input.Length && char.IsLower(input[i + 1]));
                    
                    if (upperCasePreservationNeeded)
                    {
                        pascalCaseBuilder.Append(currentChar);
                    }
                    else
                    {
                        pascalCaseBuilder.Append(char.ToLower(currentChar, CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    pascalCaseBuilder.Append(currentChar);
                }

                prevChar = currentChar; // Update the prevChar only when char.IsLetterOrDigit(currentChar) is true
            }
            else
            {
                // If we encounter a non-letter or non-digit character, then the next letter or digit will need to be
                // a new word. We just eliminate the invalid character rather than replacing it.
                capitalizeNext = true;
                prevChar = '\0'; // Reset the prevChar as well for non-alphanumeric characters
            }
        }

        string pc = pascalCaseBuilder.ToString();
        pascalCaseBuilder.Clear();

        for (int i = 0; i < pc.Length; /* Intentionally blank */)
        {
            // Runs of exactly two capitals, such as "IO", are left as they are.
            if (i + 2 < pc.Length && char.IsUpper(pc[i]) && char.IsUpper(pc[i + 1]) && char.IsUpper(pc[i + 2]))
            {
                pascalCaseBuilder.Append(pc[i]);
                ++i;
                while (i < pc.Length && char.IsUpper(pc[i]))
                {
                    if (i + 1 < pc.Length && char.IsLower(pc[i + 1]))
                    {
                        pascalCaseBuilder.Append(pc[i]);
                    }
                    else
                    {
                        pascalCaseBuilder.Append(char.ToLower(pc[i], CultureInfo.InvariantCulture));
                    }
                    ++i;
                }
            }
            else
            {
                pascalCaseBuilder.Append(pc[i]);
                ++i;
            }
        }

        return pascalCaseBuilder.ToString();
    }
}
