namespace Prisarix.Studio.Core;

/// <summary>
/// A command that the command processor runs on its background thread, in the order the
/// commands came, instead of on the caller's thread.
/// </summary>
public interface IThreadCommand : ICommand
{
}
