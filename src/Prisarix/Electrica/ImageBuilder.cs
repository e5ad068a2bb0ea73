/*
 * Renders the light-calculation area as a WPF DrawingImage. The constructor turns the wall outline
 * of the input data into an integer contour. CreateImageSource then paints either one coloured
 * cell per result point or the isoline points of each configured level, and draws the walls on
 * top. Coordinates are divided by the grid step, so each calculation cell becomes one pixel of an
 * NStepX by NStepY bitmap. That bitmap is flipped vertically and stretched along the axis with the
 * larger step.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.Electrica.Calc.LightCalcPM;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;


namespace Prisarix.Electrica
{
    /// <summary>
    /// gets image of light calc research area
    /// </summary>
    public sealed class ImageBuilder
    {
        /// <summary>
        /// Initialize new instance of <see cref="ImageBuilder"/>
        /// </summary>
        public ImageBuilder(LpmInputData data)
        {
            // The contour is copied once here, so later changes to the walls of data are not seen
            // by this instance.
            InputData = data;
            CreateContour();
        }

        /// <summary>
        /// Read through InputData on every access, so drawing uses the steps and modes current at
        /// that moment.
        /// </summary>
        private LpmSettings Settings => InputData.Settings;

        private LpmInputData InputData { get; }
        private Point[] Contour { get; set; }

        /// <summary>
        /// Create contour gragh
        /// </summary>
        private void CreateContour()
        {
            // The int cast truncates toward zero: 12.7 becomes 12 and -3.4 becomes -3, and the
            // result is stored back as a double in Point.
            var inputDataContour = InputData.GetWalls();
            var contour = new Point[inputDataContour.Count];
            var j = 0;
            foreach (var point in inputDataContour)
            {
                contour[j] = new Point((int)point.X, (int)point.Y);
                j++;
            }

            Contour = contour;
        }

        private void DrawWalls(DrawingContext g)
        {
            if (Contour == null)
            {
                return;
            }

            // Starting from the first vertex makes the first segment zero length. Each later
            // vertex is joined to the one before it, and no segment is added from the last vertex
            // back to the first. An empty contour throws here.
            var previousPoint = Contour[0];

            foreach (var point in Contour)
            {
                // Dividing by the step turns calculation units into pixel cells; X 250 with StepX
                // 50 lands on pixel 5.
                g.DrawLine(new Pen(Brushes.Black, 1D), new Point(previousPoint.X / Settings.StepX, previousPoint.Y / Settings.StepY), new Point(point.X / Settings.StepX, point.Y / Settings.StepY));

                previousPoint = point;
            }
        }

        private void DrawAmplitudePoints(DrawingContext graphics)
        {
            var amplitudePoints = new System.Collections.Generic.List<AmplitudePoint>();
            amplitudePoints.AddRange(InputData.ActiveData.ResultPoints);

            foreach (var amplitudePoint in amplitudePoints)
            {
                CwColor iColor;
                // Obstacle points are white whatever their amplitude. Other points take
                // GetInterpolatedColor when Interpolate is set, otherwise GetColor.
                if (amplitudePoint.IsObstacle)
                {
                    iColor = CwColors.White;
                }
                else if (Settings.Interpolate)
                {
                    iColor = Settings.IsolinesSettings.GetInterpolatedColor(amplitudePoint.Amplitude);
                }
                else
                {
                    iColor = Settings.IsolinesSettings.GetColor(amplitudePoint.Amplitude);
                }

                graphics.DrawRectangle(new SolidColorBrush(CwColorConverter.Convert(iColor)), null, new Rect(amplitudePoint.Point.X / Settings.StepX, amplitudePoint.Point.Y / Settings.StepY, 1, 1));
            }
        }

        private void DrawIsoLines(DrawingContext graphics)
        {
            var minPoint = Contour[0];
            var maxPoint = Contour[0];

            foreach (var point in Contour)
            {
                if (point.X < minPoint.X)
                {
                    minPoint.X = point.X;
                }

                if (point.Y < minPoint.Y)
                {
                    minPoint.Y = point.Y;
                }

                if (point.X > maxPoint.X)
                {
                    maxPoint.X = point.X;
                }

                if (point.Y > maxPoint.Y)
                {
                    maxPoint.Y = point.Y;
                }
            }

            // Border lists must be filled before GetIsoLines runs, because the isoline search pads
            // the grid with them when drawing to the contour.
            if (Settings.DrawIsolinesToContour == true)
            {
                InputData.ActiveData.FillIzolineContourPoints();
            }

            // Each GetIsoLines call also appends its lines to ActiveData.Isolines.
            foreach (var item in Settings.IsolinesSettings.Items)
            {
                DrawIsoLine(graphics, item);
            }
        }

        private void DrawIsoLine(DrawingContext graphics, IlluminationItem illuminationItem)
        {
            var isolines = InputData.ActiveData.GetIsoLines(illuminationItem);

            foreach (var isoline in isolines)
            {
                foreach (var point in isoline)
                {

                    // Isolines are drawn point by point as single pixels, not as connected
                    // strokes.
                    graphics.DrawRectangle(new SolidColorBrush(CwColorConverter.Convert(isoline.Color)), null, new Rect(point.X / Settings.StepX, point.Y / Settings.StepY, 1, 1));


                }

            }
        }

        /// <summary>
        /// creates drawing image
        /// </summary>
        public DrawingImage CreateImageSource()
        {
            var minPoint = Contour[0].X;
            var maxPoint = Contour[0].X;
            var minPoint1 = Contour[0].Y;
            var maxPoint1 = Contour[0].Y;

            foreach (var point in Contour)
            {
                if (minPoint > point.X)
                {
                    minPoint = point.X;
                }

                if (maxPoint < point.X)
                {
                    maxPoint = point.X;
                }

                if (minPoint1 > point.Y)
                {
                    minPoint1 = point.Y;
                }

                if (maxPoint1 < point.Y)
                {
                    maxPoint1 = point.Y;
                }
            }

            // The larger step divided by the smaller keeps cell proportions. For StepX 100 and
            // StepY 50, scaleX is 2 and scaleY stays 1. Equal steps take the else branch and give
            // 1.
            double scaleX = 1;
            double scaleY = 1;
            if (Settings.StepX > Settings.StepY)
            {
                scaleX = Settings.StepX / Settings.StepY;
            }
            else
            {
                scaleY = Settings.StepY / Settings.StepX;
            }

            var dv = new DrawingVisual();
            using (var dc = dv.RenderOpen())
            {
                if (Settings.IsolineDrawMode == IsolineDrawMode.Amplitude)
                {
                    DrawAmplitudePoints(dc);
                }
                else
                {
                    DrawIsoLines(dc);
                }

                // Walls are drawn last so they stay visible over the cells or isoline points.
                DrawWalls(dc);
            }

            // At 96 DPI one unit is one pixel, so content outside NStepX by NStepY pixels is lost.
            var resultImage = new RenderTargetBitmap(Settings.NStepX, Settings.NStepY, 96D, 96D, PixelFormats.Pbgra32);
            resultImage.Render(dv);

            var resultImageDrawing = new DrawingGroup();
            using (var resultImageDc = resultImageDrawing.Open())
            {
                // The vertical flip makes larger Y values appear higher in the final image.
                resultImageDc.PushTransform(new ScaleTransform(1, -1));
                resultImageDc.DrawImage(resultImage, new Rect(0D, 0D, resultImage.PixelWidth * scaleX, resultImage.PixelHeight * scaleY));
            }

            return new DrawingImage(resultImageDrawing);
        }
    }
}
