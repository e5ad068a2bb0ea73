/*
 * Abstract base that collector type parameters require for marker attributes.
 */
using System;

namespace Prisarix.CAE.Module;

public abstract class ValueCacheTypeAttributeBase: Attribute
{
}
