using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing
{
	/// <summary>
	/// A drawing surface whose coordinates are doubles; it is disposable and so owns its underlying
	/// resources.
	/// </summary>
	public interface IDrawContext : IDisposable
	{
		/// <summary>
		/// Рисует линию, соединяющую две точки, точками указанных координат.
		/// </summary>
		/// <param name="pen">DrawPen, который определяет цвет и ширину линии.</param>
		/// <param name="x1">Координата x первой точки.</param>
		/// <param name="y1">Координата y первой точки.</param>
		/// <param name="x2">Координата x второй точки.</param>
		/// <param name="y2">Координата y второй точки.</param>
		void DrawLine(DrawPen pen, double x1, double y1, double x2, double y2);

		/// <summary>
		/// Рисует линию, соединяющую две точки.
		/// </summary>
		/// <param name="pen">DrawPen, который определяет цвет и ширину линии.</param>
		/// <param name="start">Объект System.Drawing.PointF, представляющий начальную точку линии.</param>
		/// <param name="end">Объект System.Drawing.PointF, представляющий конечную точку линии.</param>
		void DrawLine(DrawPen pen, PointF start, PointF end);

		/// <summary>
		/// Рисует последовательность соединенных отрезков линии, определенную массивом структур System.Drawing.Pointf.
		/// </summary>
		/// <param name="pen">DrawPen, который определяет цвет, ширину и стиль кривой.</param>
		/// <param name="points">Массив структур System.Drawing.Pointf, представляющих точки для соединения.</param>
		void DrawLines(DrawPen pen, PointF[] points);

		/// <summary>
		/// Рисует прямоугольник, указанный парой координат, шириной и высотой.
		/// </summary>
		/// <param name="pen">DrawPen, который определяет цвет, ширину и стиль окантовки.</param>
		/// <param name="x">Координата x левого верхнего угла рисуемого прямоугольника.</param>
		/// <param name="y">Координата y левого верхнего угла рисуемого прямоугольника.</param>
		/// <param name="width">Ширина рисуемого прямоугольника.</param>
		/// <param name="height">Высота рисуемого прямоугольника.</param>
		void DrawRectangle(DrawPen pen, double x, double y, double width, double height);

		/// <summary>
		/// Sets up a fresh surface of the given pixel size before drawing.
		/// </summary>
		void InitNew(int width, int height);

		void Clear(CwColor color);

		void FillRectangle(IDrawBrush brush, double x, double y, double width, double height);

		void FillRectangle(IDrawBrush brush, RectangleF rect);

		/// <summary>
		/// The order argument decides whether the translation applies before or after the current
		/// transform.
		/// </summary>
		void TranslateTransform(double dx, double dy, MatrixOrder order);

		void RotateTransform(double angle, MatrixOrder order);

		void TranslateTransform(double dx, double dy);

		void DrawPolygon(DrawPen pen, PointF[] points);

		void ResetTransform();

		/// <summary>
		/// The brush parameter is named black, yet any brush may be passed.
		/// </summary>
		void DrawString(string text, string fontName, int fontHeight, IDrawBrush black, PointF pos);

		/// <summary>
		/// Draws rotated text by angle, with addShift applied as an extra offset (none by default).
		/// </summary>
		void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift = default);

		SizeF MeasureString(String text, String fontName, int fontHeight);

		void DrawEllipse(DrawPen pen, double x, double y, double width, double height);

		void DrawRectangles(DrawPen pen, RectangleF[] rects);

		IDrawBrushes Brushes { get; }

		/// <summary>
		/// Read and written as a whole matrix, so it can be saved and restored around temporary
		/// transforms.
		/// </summary>
		Matrix Transform { get; set; }

		double Width { get; }

		double Height { get; }

		IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);

		string DefaultFontName { get; }

		/// <summary>
		/// Mirror flips the surface, and IsMirrored tells whether that flip is in effect.
		/// </summary>
		void Mirror();

		bool IsMirrored { get; }
	}
}
