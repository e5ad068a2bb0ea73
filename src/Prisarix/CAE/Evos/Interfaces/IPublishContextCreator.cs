/*
 * Factory that yields a publish context through one CreateContext call.
 */
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Interfaces;

public interface IPublishContextCreator
{
    IPublishContext CreateContext();
}
