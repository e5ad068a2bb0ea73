/*
 * Exports the category of the technical equipment linked to a consumer as one compound Evos
 * property value, and exports nothing when no equipment is linked.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters;

public class EvosTechnicalEquipCategoryPropertySetter : PropertySetter<ElConsumerData, CompoundPropertyValue>
{
	protected override IEnumerable<IPropertyValue> GetPropertyValues(ElConsumerData data)
	{
		var retval = new List<IPropertyValue>();

		// Consumers without linked equipment yield an empty list.
		if (data.TechEquip is null)
		{
			return retval;
		}
		else
		{
			var techEquipCategory = data.TechEquip.Category;

			var techEquipPropertyValue = new CompoundPropertyValue(techEquipCategory);
			retval.Add(techEquipPropertyValue);
		}

		return retval;
	}
}
