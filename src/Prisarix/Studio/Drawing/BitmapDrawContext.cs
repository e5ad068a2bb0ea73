/*
 * Records drawing calls into a WPF DrawingGroup through a DrawingContext opened in Init and
 * clipped to Width by Height; GetImage wraps that group as an image. The base class keeps the
 * world transform in MatrixTransform. DrawLine and DrawString transform their points by hand,
 * while FillRectangle and DrawEllipse push the whole MatrixTransform around the WPF call. Init
 * must run before any drawing, and the group holds the recorded content only after the context is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Utils;
using RectangleGeometry = System.Windows.Media.RectangleGeometry;
using Thread = System.Threading.Thread;
using Transform = System.Windows.Media.Transform;
using TranslateTransform = System.Windows.Media.TranslateTransform;

namespace Prisarix.Studio.Drawing
{
    public class BitmapDrawContext : DrawImageContextBase
    {
        public override IDrawBrushes Brushes { get; } = new DrawBrushes();

        public BitmapDrawContext()
            : this(100, 100)
        {
        }

        public BitmapDrawContext(int width, int height)
        {
            Width = width;
            Height = height;
            Init();
        }

        /// <summary>
        /// A null source falls back to the default 100 by 100; otherwise the source's WPF width and
        /// height set the clip size.
        /// </summary>
        public BitmapDrawContext(ImageSource imageSource)
        {
            if (imageSource == null)
            {
                Width = 100;
                Height = 100;
            }
            else
            {
                Width = imageSource.Width;
                Height = imageSource.Height;
            }
            Init();
        }


        private DrawingContext DrawingContext { get; set; }
        private DrawingGroup DrawingGroup { get; set; }
        

        /// <summary>
        /// Closes any previous context before opening a new group, so earlier drawing is committed
        /// to the old group before it is replaced. The clip is pushed once and never popped, so it
        /// bounds every later call, and the transform resets to identity through the base setter.
        /// </summary>
        protected sealed override void Init()
        {
            DrawingContext?.Close();
            DrawingGroup = new DrawingGroup();
            DrawingContext = DrawingGroup.Open();
            RectangleGeometry clip = new RectangleGeometry { Rect = new Rect(0, 0, Width, Height) };
            DrawingContext.PushClip(clip);

            Transform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, 0f,0f);
        }

        /// <summary>
        /// Paints a full-size rectangle over what is already recorded, without the world transform,
        /// rather than discarding earlier drawing.
        /// </summary>
        public override void Clear(CwColor color)
        {
            SolidColorBrush brush = new SolidColorBrush(color.Convert());
            Rect rect = new Rect(0, 0, Width, Height);
            DrawingContext.DrawRectangle(brush, null, rect);
            
        }

        /// <summary>
        /// Closing the context commits recorded content to DrawingGroup, which GetImage reads; the
        /// null check makes a second call do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (DrawingContext != null)
            {
                DrawingContext.Close();
                DrawingContext = null;
            }
        }

        /// <summary>
        /// The Transform getter returns a new matrix, so transforming the points leaves the context
        /// untouched. Stroke width stays unscaled because only the endpoints move. After
        /// TranslateTransform(10, 5), start (0, 0) becomes (10, 5).
        /// </summary>
        public override void DrawLine(DrawPen pen, System.Drawing.PointF start, System.Drawing.PointF end)
        {
            System.Drawing.PointF[] points = new[] {start, end};
            Transform.TransformPoints(points);
            DrawingContext.DrawLine(GetPen(pen), new System.Windows.Point(points[0].X, points[0].Y), new System.Windows.Point(points[1].X, points[1].Y));
        }

        /// <summary>
        /// Pushing MatrixTransform applies rotation and scale to the whole rectangle; Pop restores
        /// the previous state. A brush that GetBrush maps to null gives no fill.
        /// </summary>
        public override void FillRectangle(IDrawBrush brush, System.Drawing.RectangleF rect)
        {
           DrawingContext.PushTransform(MatrixTransform);
            Rect r = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

            DrawingContext.DrawRectangle(GetBrush(brush), null, r);

            DrawingContext.Pop();
        }

        public override void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush,
                                        System.Drawing.PointF pos, double angle, System.Drawing.PointF addShift)
        {
            System.Drawing.SizeF size = MeasureString(text, fontName, fontHeight);

            Rect rect = new Rect(new System.Windows.Point(pos.X, pos.Y), new System.Windows.Size(size.Width, size.Height));
            Typeface typeFace = new Typeface(fontName);
            FormattedText formattedText = new FormattedText(text, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
                typeFace, fontHeight, GetBrush(brush));

            // Both top corners are transformed, and the smaller x and y become the text origin, so
            // a mirrored string still starts at its leftmost point. With Width 200 mirrored, pos
            // (50, 10) and text width 40, the corners map to (150, 10) and (110, 10), giving (110,
            // 10).
            System.Drawing.PointF topLeftP = new System.Drawing.PointF((float)rect.Left, (float)rect.Top);
            System.Drawing.PointF topRightP = new System.Drawing.PointF((float)rect.Right, (float)rect.Top);
            System.Drawing.PointF[] points = { topLeftP, topRightP };
            Transform.TransformPoints(points);
            rect.Location = new System.Windows.Point(points[0].X < points[1].X ? points[0].X : points[1].X,
            points[0].Y < points[1].Y ? points[0].Y : points[1].Y);

            // popCount matches the number of pushes, so the loop below pops exactly those and
            // leaves the clip in place.
            int popCount = 0;
            if (!angle.EqualsWithEpsilon(0))
            {
                double left = points[0].X < points[1].X ? points[0].X : points[1].X;
                double right = points[0].X > points[1].X ? points[0].X : points[1].X;

                DrawingContext.PushTransform(new TranslateTransform(rect.Location.X, rect.Location.Y));
                // The angle is scaled by M11, so under a plain mirror (M11 = -1) a 30-degree
                // request rotates by -30.
                DrawingContext.PushTransform(new RotateTransform(Transform.Elements[0] * angle));
                popCount = 2;

                if (IsMirrored)
                {
                    DrawingContext.PushTransform(new TranslateTransform((float)(right - left), size.Height));
                    popCount++;
                }
                // Inside the rotated frame the text is drawn one text height above the pushed
                // origin.
                rect.Location = new System.Windows.Point(0, -size.Height);
            }

            DrawingContext.DrawText(formattedText, rect.TopLeft);

            for (int i = 0; i < popCount; i++)
            {
                DrawingContext.Pop();
            }
        }

        public override System.Drawing.SizeF MeasureString(string text, string fontName, int fontHeight)
        {
            Typeface typeFace = new Typeface(fontName);
            // The brush does not affect size, so black is used; the current UI culture is used, as
            // in DrawString.
            FormattedText formattedText = new FormattedText(text, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
                typeFace, fontHeight, System.Windows.Media.Brushes.Black);
            return new System.Drawing.SizeF((float)formattedText.Width, (float)formattedText.Height);
        }        

        public override void DrawEllipse(DrawPen pen, double x, double y, double width, double height)
        {
            DrawingContext.PushTransform(MatrixTransform);
            // WPF takes the point as the centre and the two lengths as radii, and x, y, width and
            // height are passed on in that order.
            DrawingContext.DrawEllipse(null, GetPen(pen), new System.Windows.Point(x, y), width, height);
            DrawingContext.Pop();
        }

        public override IDrawBrush CreateDrawHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchstyle, CwColor foreColor,
                                                        CwColor backColor)
        {
            // The WPF hatch brush is paired with backColor as the brush's reported Color.
            DrawBrush result = new DrawBrush(HatchBrushCreator.CreateHatchBrush(hatchstyle, foreColor, backColor), backColor);
            return result;
        }


        /// <summary>
        /// Brushes that are not IBitmapBrush yield null, which WPF draws as no fill.
        /// </summary>
        private static System.Windows.Media.Brush GetBrush(IDrawBrush brush)
        {
            IBitmapBrush bitmapBrush = brush as IBitmapBrush;
            return bitmapBrush?.SystemBrush;
        }

        /// <summary>
        /// Custom maps to a plain dash, and styles without a case keep WPF's solid default. A
        /// non-null DashPattern then overrides the style: even entries are divided by 1.2 and odd
        /// entries are doubled, so [6, 2] becomes [5, 4].
        /// </summary>
        private static System.Windows.Media.Pen GetPen(DrawPen pen)
        {
            SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(pen.Color.A, pen.Color.R, pen.Color.G, pen.Color.B));

            System.Windows.Media.Pen result = new System.Windows.Media.Pen(brush, pen.Width);
            switch (pen.DashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Dash:
                case System.Drawing.Drawing2D.DashStyle.Custom:
                    result.DashStyle = DashStyles.Dash;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    result.DashStyle = DashStyles.DashDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    result.DashStyle = DashStyles.DashDotDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    result.DashStyle = DashStyles.Dot;
                    break;
            }
            if (pen.DashPattern != null)
            {
                List<double> myDoubleArray = new List<double>();
                for (int i = 0; i < pen.DashPattern.Length; i++)
                {
                    float x = pen.DashPattern[i];
                    if (i%2==0)
                    {
                        x = x / 1.2f;
                    }
                    else
                    {
                        x = x * 2f;
                    }
                    myDoubleArray.Add(x);
                }
                result.DashStyle = new DashStyle(myDoubleArray, 0);
            }
            return result;
        }

        /// <summary>
        /// Each call wraps the same group in a new container and shows only content committed by
        /// closing the context.
        /// </summary>
        public IImageSource GetImage()
        {
            return new ImageContainer(new DrawingImage(DrawingGroup));
        }
    }
}
