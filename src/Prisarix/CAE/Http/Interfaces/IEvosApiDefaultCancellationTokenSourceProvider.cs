/*
 * Contract for creating a default CancellationTokenSource.
 */
using System.Threading;

namespace Prisarix.CAE.Http.Interfaces;

public interface IEvosApiDefaultCancellationTokenSourceProvider
{
    CancellationTokenSource CreateDefaultTokenSource();
}
