/*
 * A ray hit layer whose contour is transparent only when the layer is not the main one and the
 * contour reports itself as sound transparent.
 */
namespace Prisarix.Acad.RayTracing
{
	public sealed class SoundRayHitLayer : RayHitLayer
	{
		public SoundRayHitLayer(Ifaces.Contours.IAcadContour contour, double heightMm, bool isMainLayer = false)
			: base(contour, heightMm, IsContourTransparent(contour, isMainLayer), false)
		{
		}

		private static bool IsContourTransparent(Ifaces.Contours.IAcadContour contour, bool isMainLayer)
		{
			return !isMainLayer && contour is ISoundTransparentContour { IsSoundTransparent: true };
		}
	}
}
