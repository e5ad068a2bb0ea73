using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;

namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>Writes an argument vector into one command line String, in the way Windows reads it back.</summary>
/// <remarks>
///   Windows reads a command line in the form MSVCRT parses it: a backslash counts only before a quote.
///   So a path that ends in a backslash, quoted as it stands, escapes its own closing quote
///   and swallows the next argument into its value.
/// </remarks>
public static class RelayCommandLine
{
  /// <summary>Joins program, always quoted, with its arguments into one command line.</summary>
  /// <param name="program">The path of the Relay Exe.</param>
  /// <param name="arguments">The arguments that follow the path.</param>
  /// <returns>A command line Windows reads into program followed by arguments, or program alone when there are none.</returns>
  public static string Of(string program, ImmutableArray<string> arguments)
  {
    Guard.ThrowIf.Argument.IsNull(program, nameof(program));

    // Without arguments the program still goes out quoted, so a path holding a space stays one
    // word.
    if (arguments.IsEmpty)
      return $@"""{program}""";

    // The program is always quoted, whatever it holds, so a path with spaces stays one word.
    return $@"""{program}"" {Arguments(arguments)}";
  }

  /// <summary>Joins the arguments into a command line Windows reads back one by one.</summary>
  /// <param name="arguments">The arguments to join.</param>
  /// <returns>The arguments, each quoted where needed, joined by spaces.</returns>
  public static string Arguments(ImmutableArray<string> arguments)
  {
    StringBuilder line = new StringBuilder();

    foreach (string argument in arguments)
    {
      if (line.Length > 0)
        line.Append(' ');

      // A default array throws on enumeration; an empty one gives an empty line.
      Append(line, argument);
    }

    return line.ToString();
  }

  /// <summary>Appends the argument, quoted when needed, so Windows reads it back as it is.</summary>
  /// <param name="line">The command line being written.</param>
  /// <param name="argument">The argument written at the end of the line.</param>
  private static void Append(StringBuilder line, string argument)
  {
    /* A plain argument goes through with no quote at all. */
    if (argument.Length > 0 && argument.Any(Char.IsWhiteSpace) is false && argument.Contains('"') is false)
    {
      line.Append(argument);

      return;
    }

    line.Append('"');

    /* A quote takes every backslash right before it doubled, plus one so the quote itself is escaped. */
    int backslashes = 0;

    foreach (char c in argument)
    {
      if (c == '\\')
      {
        backslashes++;

        continue;
      }

      // For example a\\"b becomes a\\\\\"b: two backslashes doubled to four, and one more escapes
      // the quote.
      line.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes).Append(c);
      // Backslashes not followed by a quote pass through unchanged, so a\\b stays a\\b inside the
      // quotes.
      backslashes = 0;
    }

    /* The closing quote is read as one, so every backslash at the end of the argument is doubled. */
    line.Append('\\', backslashes * 2).Append('"');
  }
}
