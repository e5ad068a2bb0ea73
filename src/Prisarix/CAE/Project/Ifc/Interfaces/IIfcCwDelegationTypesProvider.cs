/*
 * Exposes a write-protected dictionary that maps each key Type to another Type.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcCwDelegationTypesProvider
	{
		ConstantDictionary<Type, Type> CwDelegationByType { get; }
	}
}
