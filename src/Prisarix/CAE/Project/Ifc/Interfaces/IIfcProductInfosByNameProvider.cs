/*
 * Exposes three get-only, write-protected lookups keyed by string name: product infos, product
 * type infos, and exportable Types.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcProductInfosByNameProvider
	{
		ConstantDictionary<string, IfcProductInfo> ProductInfosByName { get; }

		ConstantDictionary<string, IfcProductTypeInfo> ProductTypeInfosByName { get; }

		ConstantDictionary<string, Type> PrisarixExportableTypesByName { get; }
	}
}
