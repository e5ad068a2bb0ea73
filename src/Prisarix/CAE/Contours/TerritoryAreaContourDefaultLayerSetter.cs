/*
 * A component that gives a territory area contour its default layer by type name, turns off its
 * circle note and puts its text on the same layer as the object.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.CAE.Contours
{
	[Component]
	internal sealed class TerritoryAreaContourDefaultLayerSetter : IDefaultDataSetterT<BimTerritoryAreaContour>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		public TerritoryAreaContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}

		public void SetupObject(BimTerritoryAreaContour objToSetup)
		{
			Guard.ThrowIf.Argument.IsNull(objToSetup, nameof(objToSetup));

			_defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(BimTerritoryAreaContour));

			objToSetup.IsCircleNote = false;
			// This copies the layer only after SetDefaultLayer has run, so the text follows the
			// default layer and not an earlier one.
			objToSetup.TextLayerName = objToSetup.LayerName;
		}
	}
}
