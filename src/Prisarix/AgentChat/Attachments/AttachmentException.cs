using System;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Indicates that a file could not become an attachment of a prompt.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="FileName"/> and the <see cref="Problem"/> are what is shown to the user, and the details of
/// the internal cause are kept to the log instead.
/// </para>
/// </remarks>
internal sealed class AttachmentException : Exception
{
    /// <summary>
    /// Initializes a new exception.
    /// </summary>
    /// <param name="fileName">The name of the file that failed.</param>
    /// <param name="problem">The problem that failed it.</param>
    public AttachmentException(string fileName, AttachmentProblem problem)
        : base($"The file '{fileName}' is not attached: {problem}.")
    {
        // The message is built from the name before this check runs, so a null name fails here
        // only after that.
        Guard.ThrowIf.Argument.IsNull(fileName);

        // The file name and problem are what the user sees; the inner cause goes to the log only.
        FileName = fileName;
        Problem = problem;
    }

    /// <summary>
    /// Initializes a new exception.
    /// </summary>
    /// <param name="fileName">The name of the file that failed.</param>
    /// <param name="problem">The problem that failed it.</param>
    /// <param name="inner">The cause of the problem.</param>
    public AttachmentException(string fileName, AttachmentProblem problem, Exception inner)
        : base($"The file '{fileName}' is not attached: {problem}.", inner)
    {
        Guard.ThrowIf.Argument.IsNull(fileName);
        Guard.ThrowIf.Argument.IsNull(inner);

        FileName = fileName;
        Problem = problem;
    }

    /// <summary>
    /// Gets the name of the file.
    /// </summary>
    public string FileName { get; }

    /// <summary>
    /// Gets the problem.
    /// </summary>
    public AttachmentProblem Problem { get; }
}
