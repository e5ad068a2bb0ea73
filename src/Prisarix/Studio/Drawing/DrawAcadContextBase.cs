using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Prisarix.Utils;                   

namespace Prisarix.Studio.Drawing
{
    /// <summary>
    /// Drawing base whose world transform is a plain System.Drawing matrix. All shape helpers
    /// reduce to the abstract DrawLine, FillRectangle and DrawString.
    /// </summary>
    public abstract class DrawAcadContextBase: IDrawContext
    {
        #region IDrawContext Members
        public double Width { get; protected set; }
        public double Height { get; protected set; }
        /// <summary>
        /// Null until a subclass assigns it. Mirror, the transform methods and ResetTransform all
        /// dereference it.
        /// </summary>
        public Matrix Transform { 
            get; set; }

        /// <summary>
        /// Subclasses rebuild their surface here. InitNew calls it after setting Width and Height.
        /// </summary>
        protected virtual void Init()
        {
            
        }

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
            Transform.Multiply(new Matrix(-1, 0, 0, 1, (float)Width, 0), MatrixOrder.Append);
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
            // Matrix is a reference type, so Translate changes the stored transform in place.
            Transform.Translate((float)dx, (float)dy, order);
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
            // Changes the stored matrix in place; the angle is in degrees.
            Transform.Rotate((float)angle,order);
        }

        /// <summary>
        /// Перемещает новый начальный пункт данного контекста
        /// на заданное количество пунктов отображения по оси x и y
        /// </summary>
        /// <param name="dx">Число пунктов, на которое сдвигается начальная точка координат по горизонтали</param>
        /// <param name="dy">Число пунктов, на которое сдвигается начальная точка координат по вертикали</param>
        public void TranslateTransform(double dx, double dy)
        {
           // The default order is Prepend, so the shift is applied in the current, already
           // transformed coordinates.
           Transform.Translate((float) dx, (float) dy);
        }

        /// <summary>
        /// Восстанавливает мировое преобразование в единичную матрицу
        /// </summary>
        public void ResetTransform()
        {
           // In the mirrored state the reset matrix negates both M11 and M22 and has OffsetX =
           // Width. With Width 200, (50, 10) maps to (150, -10).
           Transform.Reset();
            if(IsMirrored)
            {
                Transform = new Matrix(-Transform.Elements[0], Transform.Elements[1], Transform.Elements[2], -Transform.Elements[3],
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
            DrawLine(pen, new PointF((float) x1, (float) y1), new PointF((float) x2, (float) y2));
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
            // Each point is joined to the next, then the last back to the first. An empty array
            // throws at points[0].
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
            // Corners run clockwise from top-left with y pointing down. Every edge goes through
            // DrawLine and so through the transform.
            List<PointF> points = new List<PointF>()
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
                // Each rectangle is outlined on its own.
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

        #region IDrawContext Members

        public abstract void DrawLine(DrawPen pen, PointF start, PointF end);

        public abstract void Clear(CwColor color);

        public abstract void FillRectangle(IDrawBrush brush, RectangleF rect);

        public abstract void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift);
        public abstract SizeF MeasureString(string text, string fontName, int fontHeight);

        public abstract void DrawEllipse(DrawPen pen, double x, double y, double width, double height);

        public abstract IDrawBrushes Brushes { get; }
        public abstract IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);
        #endregion

        public abstract string DefaultFontName { get; }

        #region IDisposable Members
        public abstract void Dispose();
        #endregion
    }
}
