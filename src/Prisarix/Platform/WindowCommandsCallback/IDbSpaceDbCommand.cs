/*
 * Names one command twice: by its id and by its display text.
 */
namespace Prisarix.Platform.WindowCommandsCallback;

public interface IDbSpaceDbCommand
{
	string IdName { get; }
	string Text { get; }
}
