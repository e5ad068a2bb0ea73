/*
 * Yields EvosPropertyValue items for a database object, given an isKeyProperty flag.
 */
using Prisarix.CAE.Db.Evos.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosPropertyCache
{
    IEnumerable<EvosPropertyValue> GetEvosPropertyValues(object dbObject, bool isKeyProperty);
}
