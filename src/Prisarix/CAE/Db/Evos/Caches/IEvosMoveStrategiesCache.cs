/*
 * Finds by object type the product or product-instance publisher; on false the out publisher may
 * be null, per MaybeNullWhen(false).
 */
using Prisarix.CAE.Db.Evos.Interface;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.CAE.Db.Evos.Caches;

public interface IEvosMoveStrategiesCache
{
    bool TryGetProductPublisher(Type objectType, [MaybeNullWhen(false)] out IEvosProductPublisher publisher);

    bool TryGetProductInstancePublisher(Type objectType, [MaybeNullWhen(false)] out IEvosProductInstancePublisher publisher);
}
