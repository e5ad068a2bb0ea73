/*
 * Keeps mappings from Types to IfcProductDescription values, which callers can list, look up, add
 * or Clear.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcUserDescriptionsMapper
	{
		IReadOnlyDictionary<Type, IfcProductDescription> GetMappingDescriptions();

		IfcProductDescription MapOrGetDefaultTypeDescription(Type cwType);

		bool TryMap(Type cwType, out IfcProductDescription productDescription);

		/// <summary>
		/// predefinedEnumValue is null whenever a caller leaves it out; the overload below takes a
		/// ready-made description instead.
		/// </summary>
		void AddMapping(
			Type cwType,
			IfcProductInfo productInfo,
			IfcProductTypeInfo productTypeInfo,
			string predefinedEnumValue = null);

		void AddMapping(Type cwType, IfcProductDescription productDescription);

		void Clear();
	}
}
