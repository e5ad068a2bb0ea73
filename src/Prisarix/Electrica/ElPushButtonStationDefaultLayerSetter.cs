/*
 * Gives each push-button station set up by the default-data mechanism its default layer by passing
 * the object and the fixed key "ElPushButtonStation" to the injected layer setter.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

using ArgThrow = Prisarix.Guard.ThrowIf.Argument;

namespace Prisarix.Electrica
{
	using Prisarix.ObjectLib.ESN; 
	using Prisarix.ObjectLib.ESN.Db; 

	[Component]
	internal sealed class ElPushButtonStationDefaultLayerSetter : IDefaultDataSetterT<ElPushButtonStation>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		public ElPushButtonStationDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			// Rejects a null layer setter at construction, so SetupObject can call it without a
			// check.
			ArgThrow.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}

		public void SetupObject(ElPushButtonStation objToSetup)
		{
			_defaultLayerSetter.SetDefaultLayer(objToSetup, "ElPushButtonStation");
		}
	}
}
