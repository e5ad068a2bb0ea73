/*
 * Ensures a server is started asynchronously; the cancellation token is optional.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosServerLauncher
{
    Task EnsureServerStarted(CancellationToken cancellationToken = default);
}
