namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// A publisher of objects to the exchange model (of products or of their instances); the export
/// cache keeps its entries per publisher.
/// </summary>
public interface IEvosPublisher
{
}
