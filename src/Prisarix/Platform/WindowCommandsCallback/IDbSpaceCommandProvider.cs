using System.Collections.Generic;

namespace Prisarix.Platform.WindowCommandsCallback;

/// <summary>
/// Провайдер для окна дб-простарнства, который является источником предоставления данных
/// для бара окна
/// </summary>
public interface IDbSpaceCommandProvider
{
	/// <summary>
	/// The list type exposes no Add, so callers cannot extend the commands through the returned
	/// value.
	/// </summary>
	IReadOnlyList<IDbSpaceDbCommand> GetCommands();
}
