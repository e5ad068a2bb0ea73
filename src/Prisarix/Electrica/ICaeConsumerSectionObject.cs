namespace Prisarix.Electrica;

/// <summary>
/// Consumer whose feeder sections are made on demand: when it has no feeder objects yet, the
/// feeder or switch section asks the consumer section creator to make them.
/// </summary>
public interface ICaeConsumerSectionObject
{
}
