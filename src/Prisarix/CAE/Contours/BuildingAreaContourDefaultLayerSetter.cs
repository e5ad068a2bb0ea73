/*
 * A component that gives a building area contour its default layer by type name, turns off its
 * circle note and puts its text on the same layer as the object.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.CAE.Contours
{
	[Component]
	internal sealed class BuildingAreaContourDefaultLayerSetter : IDefaultDataSetterT<BimBuildingAreaContour>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		public BuildingAreaContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}

		public void SetupObject(BimBuildingAreaContour objToSetup)
		{
			Guard.ThrowIf.Argument.IsNull(objToSetup, nameof(objToSetup));

			_defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(BimBuildingAreaContour));

			objToSetup.IsCircleNote = false;
			// This must follow SetDefaultLayer, so that LayerName already holds the default layer
			// when it is copied to the text layer.
			objToSetup.TextLayerName = objToSetup.LayerName;
		}
	}
}
