/*
 * Reports properties left unset in the given publish context.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Interfaces;

public interface IEvosUnsetPropertiesReporter
{
    void Report([NotNull] IPublishContext publishContext);
}
