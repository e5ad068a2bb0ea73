using System;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Memory;

/// <summary>What a model reads about the remembered instructions - the headings, the notes and the two tools.</summary>
/// <remarks>
/// These texts form the contract with the caller's chosen model - renaming a heading changes behavior, not just a
/// label - so they are given by the caller rather than hardcoded in the library.
/// </remarks>
internal sealed record MemoryTexts
{
    /// <summary>Creates the texts.</summary>
    public MemoryTexts(string productHeading, string projectHeading, string changed, string empty, string truncated,
        string rememberTool, string forgetTool, string remembered, string forgotten, string full, string notFound,
        string ambiguous, string badArguments, string unavailable)
    {
        Guard.ThrowIf.Argument.IsNull(productHeading); Guard.ThrowIf.Argument.IsNull(projectHeading);
        Guard.ThrowIf.Argument.IsNull(changed); Guard.ThrowIf.Argument.IsNull(empty); Guard.ThrowIf.Argument.IsNull(truncated);
        Guard.ThrowIf.Argument.IsNull(rememberTool); Guard.ThrowIf.Argument.IsNull(forgetTool);
        Guard.ThrowIf.Argument.IsNull(remembered); Guard.ThrowIf.Argument.IsNull(forgotten);
        Guard.ThrowIf.Argument.IsNull(full); Guard.ThrowIf.Argument.IsNull(notFound); Guard.ThrowIf.Argument.IsNull(ambiguous);
        Guard.ThrowIf.Argument.IsNull(badArguments); Guard.ThrowIf.Argument.IsNull(unavailable);
        // The placeholder is checked before the blank check, because Changed itself is allowed to
        // be blank around it.
        if (!changed.Contains("{instructions}", StringComparison.Ordinal))
        { throw new ArgumentException("The changed instructions note must contain {instructions}.", nameof(changed)); }
        // Every other text must not be blank, because the model would otherwise read an empty
        // heading or an empty answer.
        ProductHeading = ModelTexts.NotBlank(productHeading, nameof(productHeading));
        ProjectHeading = ModelTexts.NotBlank(projectHeading, nameof(projectHeading));
        // The one exception to the non-blank rule: a CHANGED note that is whitespace around the argument is
        // the argument's whole surroundings - the note carries nothing, the way a blank memory carries nothing.
        Changed = changed;
        Empty = ModelTexts.NotBlank(empty, nameof(empty));
        Truncated = ModelTexts.NotBlank(truncated, nameof(truncated));
        RememberTool = ModelTexts.NotBlank(rememberTool, nameof(rememberTool));
        ForgetTool = ModelTexts.NotBlank(forgetTool, nameof(forgetTool));
        Remembered = ModelTexts.NotBlank(remembered, nameof(remembered));
        Forgotten = ModelTexts.NotBlank(forgotten, nameof(forgotten));
        Full = ModelTexts.NotBlank(full, nameof(full));
        NotFound = ModelTexts.NotBlank(notFound, nameof(notFound));
        Ambiguous = ModelTexts.NotBlank(ambiguous, nameof(ambiguous));
        BadArguments = ModelTexts.NotBlank(badArguments, nameof(badArguments));
        Unavailable = ModelTexts.NotBlank(unavailable, nameof(unavailable));
    }

    /// <summary>What the product memory section opens with.</summary>
    public string ProductHeading { get; }
    /// <summary>What the project memory section opens with.</summary>
    public string ProjectHeading { get; }
    /// <summary>
    /// Carries a changed instructions file to the model - it must contain {instructions}; often whitespace around the
    /// argument.
    /// </summary>
    public string Changed { get; }
    /// <summary>What to say when the instructions file has no lines.</summary>
    public string Empty { get; }
    /// <summary>Closes a memory that was cut to fit its size limit.</summary>
    public string Truncated { get; }

    /// <summary>Declares the remember tool.</summary>
    public string RememberTool { get; }
    /// <summary>Declares the forget tool.</summary>
    public string ForgetTool { get; }

    /// <summary>Answers a saved memory.</summary>
    public string Remembered { get; }
    /// <summary>Answers a forgotten memory.</summary>
    public string Forgotten { get; }
    /// <summary>Answers a memory that has no room left - nothing is saved.</summary>
    public string Full { get; }
    /// <summary>Answers words that match no line.</summary>
    public string NotFound { get; }
    /// <summary>Answers words that match more than one line.</summary>
    public string Ambiguous { get; }
    /// <summary>Answers an unusable argument.</summary>
    public string BadArguments { get; }
    /// <summary>Answers that the instructions file could not be read or saved in this chat.</summary>
    public string Unavailable { get; }
}
