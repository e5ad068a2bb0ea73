/*
 * Gives a new floor contour its defaults: the layer registered under the floor contour name, no
 * circle note, and text on the same layer as the contour.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.BuildingModel
{
	[Component]
	internal sealed class ScsFloorContourDefaultLayerSetter : IDefaultDataSetterT<ScsFloorContour>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		public ScsFloorContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
			_defaultLayerSetter = defaultLayerSetter;
		}

		public void SetupObject(ScsFloorContour objToSetup)
		{
			_defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsFloorContour");

			objToSetup.IsCircleNote = false;
			// Copied after SetDefaultLayer so that the text takes the layer just assigned.
			objToSetup.TextLayerName = objToSetup.LayerName;
		}
	}
}
