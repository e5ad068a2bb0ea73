namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// The launcher of the exchange API served inside this process, where there is nothing to start.
/// </summary>
public interface IInProcessEvosServerLauncher : IEvosServerLauncher
{
}
