namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// How a version control command that talks to the server (a pull, a push) went.
/// </summary>
public sealed class CommandResult
{
    public CommandResult(bool isSuccessful, string? errorMessage = null)
    {
        IsSuccessful = isSuccessful;
        ErrorMessage = errorMessage ?? string.Empty;
    }

    public bool IsSuccessful { get; }

    /// <summary> Why the command failed; empty when it succeeded. </summary>
    public string ErrorMessage { get; }

    public override string ToString() => IsSuccessful ? "OK" : ErrorMessage;
}
