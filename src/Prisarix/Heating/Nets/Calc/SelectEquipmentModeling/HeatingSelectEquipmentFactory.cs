/*
 * Maps each calculation model object type to the creator that builds its selection-equipment node.
 * The constructor registers a fixed set of creators, and GenerateSelectEquipment looks one up by
 * the object's exact runtime type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Creators;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling
{
	[Component]
	internal class HeatingSelectEquipmentFactory : IHeatingSelectEquipmentFactory
	{
		private readonly Dictionary<Type, IHeatingSelectEquipmentCreator> _creators = new Dictionary<Type, IHeatingSelectEquipmentCreator>();
		
		public HeatingSelectEquipmentFactory()
		{
			this.Register( new HeatingCalcFixtureSelectEquipmentCreator() );
			this.Register( new HeatingCalcTraceSelectEquipmentCreator() );
			this.Register( new HeatingCalcDeviceSelectEquipmentCreator() );
			this.Register( new HeatingCalcRegulationFixtureSelectEquipmentCreator() );
			this.Register( new SmoothPipesCaseCalcDeviceSelectEquipmentCreator() );
		}
		private void Register( IHeatingSelectEquipmentCreator creator )
		{
			// A second creator for an already registered type is ignored, so the first one
			// registered wins.
			if ( this._creators.ContainsKey( creator.ModelObjectType ) )
			{
				return;
			}
			this._creators.Add( creator.ModelObjectType, creator );
		}

		#region Implementation of IHeatingSelectEquipmentFactory

		public IDeviceNode GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject)
		{
			IHeatingSelectEquipmentCreator creator;
			// The lookup uses GetType, so a subclass of a registered type finds no creator and
			// gets null, as does any unregistered type.
			if (!this._creators.TryGetValue(calcModelObject.GetType(), out creator))
			{
				return null;
			}
			return creator.GenerateSelectEquipment(calcModelObject);
		}

		#endregion
	}
}
