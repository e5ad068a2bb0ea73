/*
 * Wraps a one-slot semaphore. TryLockAsync claims the slot without waiting. Release must follow
 * only a successful claim, because releasing past the count of one throws.
 */
namespace Eldeza.Cds.Server.Http.Infrastructure;

public sealed class ConcurrencyGuard
{
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

    public async Task<bool> TryLockAsync()
    {
        return await _semaphore.WaitAsync(0).ConfigureAwait(false);
    }

    public void Release()
    {
        _semaphore.Release();
    }
}
