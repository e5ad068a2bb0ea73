/*
 * Derives a block name and a bounding box for a graphic provider. Both depend on whether its 3D
 * view auto-selects size.
 */
using Prisarix.Graphic.Services;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.Interfaces;

public static class DbGraphicProviderExtensions
{
	public static string GetViewBlockName( this IDbGraphicProvider graphicProvider )
	{
		Guard.ThrowIf.Argument.IsNull( graphicProvider, nameof( graphicProvider ) );

		// Auto-sized views with positive dimensions put depth, width and height in the name, so
		// differently sized instances get different names. Commas become dashes, for example
		// "Foo-7-1,5x2x3" becomes "Foo-7-1-5x2x3".
		if ( graphicProvider.Db3dView?.AutoSelectSize == true && graphicProvider.IsCorrect() )
			return $"{graphicProvider.GetType().Name}-{graphicProvider.DbId}-{graphicProvider.Depth}x{graphicProvider.Width}x{graphicProvider.Height}"
				.Replace( ',', '-' );

		return $"{graphicProvider.GetType().Name}-{graphicProvider.DbId}";
	}

	public static BoundBox3d GetBoundBox( this IDbGraphicProvider graphicProvider )
	{
		Guard.ThrowIf.Argument.IsNull( graphicProvider, nameof( graphicProvider ) );
		// An auto-sized view asks the graphic view for a box fitted to this provider; otherwise
		// its fixed box is used. In both cases a missing view falls back to a new BoundBox3d.
		return graphicProvider.Db3dView?.AutoSelectSize == true
			? ( graphicProvider.Db3dView?.GraphicView?.GetBoundBox( graphicProvider ) ?? new BoundBox3d() )
			: ( graphicProvider.Db3dView?.GraphicView?.BoundBox ?? new BoundBox3d() );
	}
}
