/*
 * A database reference that also exposes a database graphic provider.
 */
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Evos.Interfaces;

public interface IRefToDbWithGraphicProviderObject : IRefToDb
{
    IDbGraphicProvider GraphicProvider { get; }
}
