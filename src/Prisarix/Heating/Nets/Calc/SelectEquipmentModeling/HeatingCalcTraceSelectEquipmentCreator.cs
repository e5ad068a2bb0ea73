/*
 * Builds the selection-equipment node for a calculation trace; the factory keys this creator by
 * HeatingCalcTraceModelObject.
 */
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Piping.Common.SelectEquipment;
using System;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling
{
	internal class HeatingCalcTraceSelectEquipmentCreator: IHeatingSelectEquipmentCreator
	{
		#region Implementation of IHeatingSelectEquipmentCreator

		public Type ModelObjectType
		{
			get { return typeof( HeatingCalcTraceModelObject ); }
		}

		public IDeviceNode GenerateSelectEquipment( IHeatingCalcModelObject calcModelObject )
		{
			// Any other object type yields null, which the shower drops.
			var calcTrace = calcModelObject as HeatingCalcTraceModelObject;
			if ( calcTrace == null )
			{
				return null;
			}
			return new HeatingCalcTraceSelectEquipment( calcTrace );
		}

		#endregion
	}
}
