/*
 * Declares the picture generator for tray knots and mount systems. Raster overloads build an
 * IImageSource from a utility set, or from a mount system at a base level, and CAD overloads draw
 * into an IDrawContext and return the Dimension objects they create. The overloads differ by
 * mirroring, by returning the scale factor through an out parameter, and, in one case, by taking
 * an options object. GenerateEmpty takes only a draw context.
 */
using Prisarix.Platform.Localization;
using System.Drawing;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using System.Drawing.Imaging;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio.Drawing;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Image = System.Drawing.Image;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator
{
    /// <summary>
    /// The first six members are 0 to 5, and the rest continue in declaration order, so
    /// DrawHorizontalScale is 6 and VERICAL_ELEVATION 13; no Enum attribute gives these captions.
    /// </summary>
    public enum DimensionType { STAND, PLAIN_BOTTOM, LEVEL, ELEVATION_DIMENSIONS, VERICAL_LEVELS, HORIZONTAL_DIMENSION,
        // Members the callers name beyond the ones above.
        DrawHorizontalScale,
        DrawVertucal,
        Height,
        LevelHeight,
        PLAIN_LEVEL,
        PlaintBottomHeight,
        StandHeight,
        VERICAL_ELEVATION };

    public interface IPictureGenarator
    {
	    /// <summary>
	    /// In every raster overload oldImage defaults to null, so callers may leave it out.
	    /// </summary>
	    IImageSource GeneratePicture(DbScsGutterUtilitySet knot, IImageSource oldImage = null);

		IImageSource GeneratePicture(DbScsGutterUtilitySet knot, bool mirrow, IImageSource oldImage = null);

		/// <summary>
		/// A mount system needs a baseLevel, whereas the utility set overloads take none.
		/// </summary>
		IImageSource GeneratePicture(DbGcMountSystem	gcSystem,
								   double				baseLevel,
								   IImageSource			oldImage = null);

		IImageSource GeneratePicture(DbGcMountSystem	gcSystem,
		                          double				baseLevel,
		                          out double			scaleFactor,
		                          IImageSource			oldImage = null);

	    /// <summary>
	    /// This is the only raster overload that takes both the mirrow flag and the out
	    /// scaleFactor.
	    /// </summary>
	    IImageSource GeneratePicture(DbGcMountSystem gcSystem,
		                          double				baseLevel,
		                          bool					mirrow,
		                          out double			scaleFactor,
		                          IImageSource			oldImage = null);

	    List<Dimension> GenerateCadPicture(IDrawContext			drawContext,
	                                       DbGcMountSystem		gcSystem,
	                                       double				baseLevel);

        List<Dimension> GenerateCadPicture(IDrawContext			drawContext,
                                           DbGcMountSystem		gcSystem,
                                           double				baseLevel,
                                           out double			scaleFactor);

	    List<Dimension> GenerateCadPicture(IDrawContext			drawContext,
	                                       DbGcMountSystem		gcSystem,
	                                       double				baseLevel,
	                                       bool					mirrow,
	                                       out double			scaleFactor);

	    /// <summary>
	    /// Unlike the three overloads above, this one has no baseLevel or mirrow parameters, takes
	    /// CadPictureGenaratorOptions instead, and returns an IEnumerable rather than a List.
	    /// </summary>
	    IEnumerable<Dimension> GenerateCadPicture(IDrawContext			drawContext,
	                                              DbGcMountSystem		gcSystem,
	                                              CadPictureGenaratorOptions options,
	                                              out double			scaleFactor);

		void GenerateEmpty(IDrawContext drawContext);
	}
}
