using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.AgentChat.Memory;

/// <summary>
/// The result of removing one lesson from a memory file.
/// </summary>
internal sealed record ForgetOutcome
{
   /// <summary>Initializes a new instance of the <see cref="ForgetOutcome"/> class.</summary>
   /// <param name="matches">What the query found.</param>
   /// <param name="lines">The lines removed.</param>
   public ForgetOutcome(ImmutableArray<string> matches, ImmutableArray<string> lines)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(!matches.IsDefault, nameof(matches));
      Guard.ThrowIf.Argument.IsStructNotInitialized(!lines.IsDefault, nameof(lines));
      Matches = matches;
      Lines = lines;
   }

   /// <summary>Gets what the query found.</summary>
   public ImmutableArray<string> Matches { get; }

   /// <summary>Gets the lines removed.</summary>
   public ImmutableArray<string> Lines { get; }

   /// <summary>Gets whether the lesson was removed.</summary>
   public bool IsRemoved => Matches.Length == 1;

   public bool Equals(ForgetOutcome? other)
   {
      // Compares array contents, since ImmutableArray equality compares references.
      return other is not null
         && Matches.SequenceEqual(other.Matches, StringComparer.Ordinal)
         && Lines.SequenceEqual(other.Lines, StringComparer.Ordinal);
   }

   public override int GetHashCode()
   {
      // Hashes only the lengths, which agrees with Equals because equal sequences have equal
      // lengths.
      return HashCode.Combine(Matches.Length, Lines.Length);
   }
}
