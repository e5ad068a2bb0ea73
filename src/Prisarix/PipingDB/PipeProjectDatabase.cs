/*
 * Static access point that resolves IDbPipeUtils from the platform on first use and then caches
 * it.
 */
namespace Prisarix.PipingDB;

using Prisarix.Utils;
using Prisarix.WS.DbObjects;

public static class PipeProjectDatabase
{
	private static IDbPipeUtils _pipeUtils;

	public static IDbPipeUtils DbPipe => _pipeUtils ?? (_pipeUtils = CwPlatform.ResolveNotNull<IDbPipeUtils>());
}
