/*
 * Renders gutter knots and mounting systems either to a new bitmap image or into a caller-supplied
 * CAD draw context. The public overloads fill in defaults (no mirroring, a discarded scale factor,
 * base level 0, or the system's Stand as the knot) and funnel into three private methods. Each
 * call creates its own BitmapGenerator, so calls share no state. The bitmap path returns the
 * image; the CAD path returns the dimensions the generator collected.
 */
using System.Collections.Generic;

using Prisarix.Kit.ImageContainer;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator
{
    [Component]
    public sealed class PictureGenarator : IPictureGenarator
    {
        #region Interface Implementations

        #region IPictureGenarator

        /// <inheritdoc />
        public IImageSource? GeneratePicture(DbScsGutterUtilitySet knot, IImageSource? oldImage = null)
        {
            return GeneratePicture(knot, false, oldImage);
        }

        /// <inheritdoc />
        public IImageSource? GeneratePicture(DbScsGutterUtilitySet knot, bool mirrow, IImageSource? oldImage = null)
        {
            // A lone knot is drawn with no mount system and a base level of 0.
            return GeneratePicture(knot, null, 0, mirrow, out _, oldImage);
        }

        /// <inheritdoc />
        public IImageSource? GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, IImageSource? oldImage = null)
        {
            return GeneratePicture(gcSystem, baseLevel, false, out var _, oldImage);
        }

        /// <inheritdoc />
        public IImageSource? GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, out double scaleFactor, IImageSource? oldImage = null)
        {
            return GeneratePicture(gcSystem, baseLevel, false, out scaleFactor, oldImage);
        }

        /// <inheritdoc />
        public IImageSource? GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor, IImageSource? oldImage = null)
        {
            // gcSystem is dereferenced here to take its Stand as the knot, so a null system throws
            // before any drawing.
            return GeneratePicture(gcSystem.Stand, gcSystem, baseLevel, mirrow, out scaleFactor, oldImage);
        }

        /// <inheritdoc />
        public List<Dimension>? GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel)
        {
            return GenerateCadPicture(drawContext, gcSystem, baseLevel, false, out _);
        }

        /// <inheritdoc />
        public List<Dimension>? GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel, out double scaleFactor)
        {
            return GenerateCadPicture(drawContext, gcSystem, baseLevel, false, out scaleFactor);
        }

        /// <inheritdoc />
        public List<Dimension>? GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor)
        {
            return GenerateCadPicture(drawContext, gcSystem.Stand, gcSystem, baseLevel, mirrow, out scaleFactor);
        }

        /// <inheritdoc />
        public IEnumerable<Dimension>? GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, CadPictureGenaratorOptions options, out double scaleFactor)
        {
            // Unlike the other overloads, a null gcSystem is tolerated and yields a null knot. The
            // caller's options are passed through unchanged, and the returned list is exposed as
            // IEnumerable.
            return GeneratePicture(drawContext, gcSystem?.Stand, gcSystem, options, out scaleFactor);
        }

        #endregion

        #endregion

        #region Methods

        private List<Dimension>? GenerateCadPicture(IDrawContext drawContext, IDbScsGutterUtilitySet? knot,
            DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor)
        {
            // CAD output turns off cells and dimension drawing, but DrawInstallType keeps its
            // constructor default of true.
            var options = new PictureGenaratorOptions
            {
                BaseLevel = baseLevel, 
                IsMirrow = mirrow,
                DrawCells = false, 
                DrawDimensions = false
            };
            return GeneratePicture(drawContext, knot, gcSystem, options, out scaleFactor);
        }

        /// <summary>
        /// Draws straight into the caller's context, so no image is produced; only the generator's
        /// dimensions are returned.
        /// </summary>
        private List<Dimension>? GeneratePicture(IDrawContext drawContext, IDbScsGutterUtilitySet? knot,
            DbGcMountSystem? gcSystem, PictureGenaratorOptions options, out double scaleFactor)
        {
            var bitmapGenerator = new BitmapGenerator();
            bitmapGenerator.GeneratePicture(knot, gcSystem, drawContext, options, out scaleFactor);
            return bitmapGenerator.GetDimension();
        }

        private IImageSource? GeneratePicture(IDbScsGutterUtilitySet? knot, DbGcMountSystem? gcSystem,
            double baseLevel, bool mirrow, out double scaleFactor, IImageSource? image = null)
        {
            // Bitmap output draws cells, and DrawDimensions and DrawInstallType keep their
            // constructor default of true.
            var options = new PictureGenaratorOptions
            {
                BaseLevel = baseLevel, 
                IsMirrow = mirrow,
                DrawCells = true,
            };

            var bitmapGenerator = new BitmapGenerator();

            // The previous image is converted before the parameter is overwritten with the new
            // one, so it can still be frozen afterwards.
            var oldImage = image?.ToImageSource();

            using (var bitmapDrawContext = new BitmapDrawContext()) 
            {
                bitmapGenerator.GeneratePicture(knot, gcSystem, bitmapDrawContext, options, out scaleFactor);
                // The image is taken before the using block disposes the draw context.
                image = bitmapDrawContext.GetImage()!;
            }

            // The old image is frozen only when it reports CanFreeze; otherwise it is left as it
            // is.
            if (oldImage is { CanFreeze: true })
            {
                oldImage.Freeze();
            }

            return image;
        }

        /// <summary>
        /// Delegates to a static method, so nothing specific to this instance is involved in
        /// drawing the empty state.
        /// </summary>
        public void GenerateEmpty(IDrawContext drawContext) =>
            BitmapGenerator.DrawEmpty(drawContext);

        #endregion
    }
}
