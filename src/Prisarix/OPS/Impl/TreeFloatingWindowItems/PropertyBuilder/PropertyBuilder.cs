/*
 * Supplies the dynamic focal-distance description for the camera grid item by passing the item's
 * camera to the shared base description.
 */
namespace Prisarix.OPS.Impl.TreeFloatingWindowItems.PropertyBuilder
{
	public class PropertyBuilder
	{
		public sealed class OpsSecurityCameraFocalDistanceDescription : Devices.VideoSurveillance.PropertyBuilder.PropertyBuilder.FocalDistanceDescription
		{
			public OpsSecurityCameraFocalDistanceDescription(IOpsSecurityCameraTreeFloatingPpItem item)
				: base(item.SecurityCamera)
			{
				Guard.ThrowIf.Argument.IsNull(item);
			}
		}

	}
}
