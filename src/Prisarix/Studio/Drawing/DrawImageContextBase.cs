using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Media;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using Matrix = System.Drawing.Drawing2D.Matrix;

namespace Prisarix.Studio.Drawing
{
    /// <summary>
    /// Base that keeps its world transform in a WPF MatrixTransform, which subclasses push when
    /// drawing filled shapes and ellipses.
    /// </summary>
    public abstract class DrawImageContextBase: IDrawContext
    {
        #region Fields

        /// <summary>
        /// There is one instance for the context's lifetime; Transform reads and writes its Matrix.
        /// </summary>
        protected MatrixTransform MatrixTransform { get; } = new MatrixTransform();

        #endregion

        #region Implementation of IDrawContext

        public double Width { get; protected set; }

        public double Height { get; protected set; }

        /// <summary>
        /// Each get returns a new copy, so changing the returned matrix does not change the
        /// context. Assign it back, as the transform methods do. Values pass through float on the
        /// way out.
        /// </summary>
        public System.Drawing.Drawing2D.Matrix Transform
        {
            get
            {

                System.Windows.Media.Matrix m = MatrixTransform.Matrix;
                return new System.Drawing.Drawing2D.Matrix((float)m.M11, (float)m.M12, (float)m.M21, (float)m.M22, (float)m.OffsetX, (float)m.OffsetY);
            }
            set
            {
                // Null is rejected. The six elements are copied, so later changes to value are not
                // seen.
                Guard.ThrowIf.Variable.IsNull(value, nameof(value));
                MatrixTransform.Matrix = new System.Windows.Media.Matrix(value.Elements[0], value.Elements[1], value.Elements[2], value.Elements[3], value.Elements[4], value.Elements[5]);
            }
        }
        
        /// <summary>
        /// Taken from the GDI+ default system font.
        /// </summary>
        public string DefaultFontName => SystemFonts.DefaultFont.FontFamily.Name;

        protected virtual void Init()
        {

        }
        /// <summary>
        /// Sets the size before Init so that a subclass can size its surface from it.
        /// </summary>
        public virtual void InitNew(int width, int height)
        {
            Width = width;
            Height = height;
            Init();
        }

        /// <summary>
        /// Отражает контекст зеркально
        /// </summary>
        public void Mirror()
        {
            // Reflects the output about the vertical centre line. With Width 200 and an identity
            // matrix, x 50 maps to 150.
            IsMirrored = !IsMirrored;
            Matrix m = Transform;
            m.Multiply(new Matrix(-1, 0, 0, 1, (float)Width, 0), MatrixOrder.Append);
            Transform = m;
        }

        /// <summary>
        /// Зеркален ли контекст
        /// </summary>
        public bool IsMirrored { get; set; }

        /// <summary>
        /// Перемещает новый начальный пункт данного контекста
        /// на заданное количество пунктов отображения по оси x и y
        /// </summary>
        /// <param name="dx">Число пунктов, на которое сдвигается начальная точка координат по горизонтали</param>
        /// <param name="dy">Число пунктов, на которое сдвигается начальная точка координат по вертикали</param>
        /// <param name="order">
        /// Объект <see cref="T:System.Drawing.Drawing2D.MatrixOrder" />, 
        /// определяющий, выполняются ли операции умножения матриц перед текущим геометрическим преобразованием 
        /// или после него
        /// </param>
        public void TranslateTransform(double dx, double dy, MatrixOrder order)
        {
            // Get, modify, then set, because the getter returns a copy.
            Matrix m = Transform;
            m.Translate((float)dx, (float)dy, order);
            Transform = m;
        }

        /// <summary>
        /// Задает поворот текущего мирового преобразования контекста вывода на заданный угол.
        /// </summary>
        /// <param name="angle">Угол поворота. Поворот идет по часовой стрелке.</param>
        /// <param name="order">
        /// Элемент enum MatrixOrder, 
        /// определяющий, выполняются ли операции умножения матриц перед текущим геометрическим преобразованием
        /// или после него</param>
        public void RotateTransform(double angle, MatrixOrder order)
        {
            Matrix m = Transform;
            // The angle is in degrees; the getter's copy is written back.
            m.Rotate((float)angle, order);
            Transform = m;
        }

        /// <summary>
        /// Перемещает новый начальный пункт данного контекста
        /// на заданное количество пунктов отображения по оси x и y
        /// </summary>
        /// <param name="dx">Число пунктов, на которое сдвигается начальная точка координат по горизонтали</param>
        /// <param name="dy">Число пунктов, на которое сдвигается начальная точка координат по вертикали</param>
        public void TranslateTransform(double dx, double dy)
        {
            Matrix m = Transform;
            // The default order is Prepend, so the shift is in current coordinates; the copy is
            // written back.
            m.Translate((float)dx, (float)dy);
            Transform = m;
        }

        /// <summary>
        /// Восстанавливает мировое преобразование в единичную матрицу
        /// </summary>
        public void ResetTransform()
        {
            Matrix m = Transform;
            // Reset works on a copy, so it must be assigned before the mirrored case reads
            // Transform.
            m.Reset();
            Transform = m;
            if (IsMirrored)
            {
                // The mirrored reset negates M11 with OffsetX = Width. With Width
                // 200, (50, 10) maps to (150, 10).
                Transform = new Matrix(-Transform.Elements[0], Transform.Elements[1], Transform.Elements[2], Transform.Elements[3],
               Transform.OffsetX + (float)Width, Transform.OffsetY);
            }
        }

        /// <summary>
        /// Рисует линию
        /// </summary>
        /// <param name="pen">Параметры линии</param>
        /// <param name="x1">Координата x1</param>
        /// <param name="y1">Координата y1</param>
        /// <param name="x2">Координата x2</param>
        /// <param name="y2">Координата y2</param>
        public virtual void DrawLine(DrawPen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(pen, new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2));
        }

        /// <summary>
        /// Рисует линии
        /// </summary>
        /// <param name="pen">Перо</param>
        /// <param name="points">Набор точек, через которые необходимо провести линии</param>
        public virtual void DrawLines(DrawPen pen, PointF[] points)
        {
            // Fewer than two points draw nothing.
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLine(pen, points[i], points[i + 1]);
            }
        }

        /// <summary>
        /// Рисует полигон по заданным точкам
        /// </summary>
        /// <param name="pen">Перо</param>
        /// <param name="points">Точки полигона</param>
        public virtual void DrawPolygon(DrawPen pen, PointF[] points)
        {
            // The last point is joined back to the first. An empty array throws at points[0].
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLine(pen, points[i], points[i + 1]);
            }
            DrawLine(pen, points[0], points[points.Length - 1]);
        }

        /// <summary>
        /// Рисует прямоугольник
        /// </summary>
        /// <param name="pen">Перо</param>
        /// <param name="x">X координата левого верхнего угла прямоугольника</param>
        /// <param name="y">Y координата левого верхнего угла прямоугольника</param>
        /// <param name="width">Ширина прямоугольника</param>
        /// <param name="height">Высота прямоугольника</param>
        public virtual void DrawRectangle(DrawPen pen, double x, double y, double width, double height)
        {
            // Corners run clockwise from top-left with y pointing down. Every edge passes through
            // DrawLine and the transform.
            System.Collections.Generic.List<PointF> points = new System.Collections.Generic.List<PointF>()
                        {
                            new PointF((float)x, (float)y),
                            new PointF((float)(x + width), (float)y),
                            new PointF((float)(x + width), (float)(y + height)),
                            new PointF((float)x, (float)(y + height))
                        };
            DrawPolygon(pen, points.ToArray());
        }

        /// <summary>
        /// Рисует строку
        /// </summary>
        /// <param name="text">Строка</param>
        /// <param name="fontName">Наименование шрифта</param>
        /// <param name="fontHeight">Высота шрифта</param>
        /// <param name="brush">Кисть</param>
        /// <param name="pos">PointF - точка, местоположение вывода строки</param>
        public virtual void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos)
        {
            // No rotation and no extra shift.
            DrawString(text, fontName, fontHeight, brush, pos, 0, new PointF());
        }

        public virtual void DrawRectangles(DrawPen pen, RectangleF[] rects)
        {
            for (int i = 0; i < rects.Length; i++)
            {
                DrawRectangle(pen, rects[i].Left, rects[i].Top, rects[i].Width, rects[i].Height);
            }
        }

        public virtual void FillRectangle(IDrawBrush brush, double x, double y, double width, double height)
        {
            // Coordinates are narrowed to float.
            RectangleF rect = new RectangleF((float)x, (float)y, (float)width, (float)height);
            FillRectangle(brush, rect);
        }

        #endregion

        public abstract void DrawLine(DrawPen pen, PointF start, PointF end);

        public abstract void Clear(CwColor color);

        public abstract void FillRectangle(IDrawBrush brush, RectangleF rect);

        public abstract void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift);
        public abstract SizeF MeasureString(string text, string fontName, int fontHeight);

        public abstract void DrawEllipse(DrawPen pen, double x, double y, double width, double height);

        public abstract IDrawBrushes Brushes { get; }
        public abstract IDrawBrush CreateDrawHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);

        #region Implementation of IDisposable

        public abstract void Dispose();

        #endregion
    }
}
