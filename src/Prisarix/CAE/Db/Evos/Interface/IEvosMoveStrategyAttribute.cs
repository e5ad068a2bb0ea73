using System;

namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// Names the move strategy type and the type used as its cache key.
/// </summary>
public interface IEvosMoveStrategyAttribute
{
    Type MoveStrategy { get; }

    Type CacheKeyType { get; }
}
