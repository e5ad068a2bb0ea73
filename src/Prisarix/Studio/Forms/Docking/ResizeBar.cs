using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Зона изменения размера панели: перетаскивание её мышью меняет размер панели-источника
    /// (<see cref="IResizeSource"/>) на смещение курсора вдоль направления изменения.
    /// </summary>
    public class ResizeBar : Control
    {
        private readonly IResizeSource _source;
        private bool _resizing;
        private Point _start;
        private Rectangle _boundary;

        /// <param name="vertical">true для вертикальной полосы (изменение по ширине), false для горизонтальной (по высоте).</param>
        /// <param name="source">Панель, размер которой меняется.</param>
        public ResizeBar(bool vertical, IResizeSource source)
        {
            Vertical = vertical;
            _source = source;
            Cursor = vertical ? Cursors.VSplit : Cursors.HSplit;
            BackColor = source.ResizeBarColor;
        }

        /// <summary>
        /// Вертикальная ли полоса (изменение размера по ширине).
        /// </summary>
        public bool Vertical { get; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !_source.CanResize(this))
                return;

            _boundary = RectangleToScreen(ClientRectangle);
            _resizing = _source.StartResizeOperation(this, ref _boundary);
            _start = PointToScreen(e.Location);
            Capture = _resizing;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_resizing)
                return;

            _resizing = false;
            Capture = false;
            Point end = PointToScreen(e.Location);
            // The cursor counts only inside the boundary the source gave.
            end.X = System.Math.Max(_boundary.Left, System.Math.Min(_boundary.Right, end.X));
            end.Y = System.Math.Max(_boundary.Top, System.Math.Min(_boundary.Bottom, end.Y));
            int delta = Vertical ? end.X - _start.X : end.Y - _start.Y;
            _source.EndResizeOperation(this, delta * _source.ResizeBarVector);
        }
    }
}
