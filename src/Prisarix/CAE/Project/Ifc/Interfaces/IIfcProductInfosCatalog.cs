/*
 * Exposes get-only, write-protected catalog data: a list of exportable Types, a list of product
 * infos, and possible mapping infos keyed by Type.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcProductInfosCatalog
	{
		ConstantList<Type> PrisarixExportableTypes { get; }

		ConstantList<IfcProductInfo> ProductInfos { get; }

		ConstantDictionary<Type, IfcPossibleMappingInfos> PossibleMappingInfosForProduct { get; }
	}
}
