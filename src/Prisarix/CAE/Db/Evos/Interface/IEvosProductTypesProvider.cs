/*
 * Supplies two constant lists of types: ProductTypes and ProductInstanceTypes.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Prisarix.CAE.Db.Evos.Interface;

internal interface IEvosProductTypesProvider
{
    ConstantList<Type> ProductTypes { get; }

    ConstantList<Type> ProductInstanceTypes { get; }
}
