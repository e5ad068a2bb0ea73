using Prisarix.CAE.Http.Interfaces;

namespace Prisarix.CAE.Http.InProcessClient;

/// <summary> Клиент, дополненный флагом IsActiveEvosAutoTests </summary>
public interface IInProcessEvosApiClient: IEvosApiClient
{
    /// <summary>
    /// Признак того, что выполняются автотесты
    /// </summary>
    bool IsActiveEvosAutoTests { get; set; }
}
