/*
 * A component that gives a zone area contour its default layer by type name, turns off its circle
 * note and puts its text on the same layer.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.CAE.Contours
{
	[Component]
	internal sealed class ZoneAreaContourDefaultLayerSetter : IDefaultDataSetterT<BimZoneAreaContour>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		public ZoneAreaContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}

		public void SetupObject(BimZoneAreaContour objToSetup)
		{
			Guard.ThrowIf.Argument.IsNull(objToSetup, nameof(objToSetup));

			_defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(BimZoneAreaContour));

			objToSetup.IsCircleNote = false;
			// This runs after the default layer is set, so the text layer matches the layer that
			// was just assigned.
			objToSetup.TextLayerName = objToSetup.LayerName;
		}
	}
}
