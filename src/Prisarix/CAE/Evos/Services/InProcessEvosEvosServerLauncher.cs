using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;


    /// <inheritdoc cref="IInProcessEvosServerLauncher"/>
    [Component(Singletone = false)]
public sealed class InProcessEvosEvosServerLauncher : IInProcessEvosServerLauncher
{
    /// <inheritdoc />
    public Task EnsureServerStarted(CancellationToken cancellationToken) => Task.CompletedTask;
}
