using System;
using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Browser
{
    /// <summary>
    /// Вкладки браузера документов. Вкладку просят закрыть щелчком средней кнопки мыши по ее
    /// заголовку или сочетанием Ctrl+F4: вкладка становится выбранной, и возникает
    /// <see cref="ClosePressed"/> – закрывает ее владелец.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        private bool _idePixelBorder = true;
        private bool _idePixelArea;

        /// <summary>
        /// Происходит, когда пользователь просит закрыть выбранную вкладку.
        /// </summary>
        public event EventHandler ClosePressed;

        /// <summary>
        /// Происходит при смене выбранной вкладки, в том числе когда вкладок не осталось.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Рисовать рамку вокруг области вкладок.
        /// </summary>
        public bool IDEPixelBorder
        {
            get => _idePixelBorder;
            set
            {
                _idePixelBorder = value;
                Padding = value ? new Point(6, 3) : new Point(6, 0);
                Invalidate();
            }
        }

        /// <summary>
        /// Плоские заголовки вкладок в стиле среды разработки.
        /// </summary>
        public bool IDEPixelArea
        {
            get => _idePixelArea;
            set
            {
                _idePixelArea = value;
                Appearance = value ? TabAppearance.FlatButtons : TabAppearance.Normal;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // Removing the last page does not change SelectedIndex from the control's point of
            // view, so the owner is told explicitly that nothing is selected now.
            if (TabCount == 0)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Middle)
            {
                return;
            }

            for (var i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location))
                {
                    SelectedIndex = i;
                    ClosePressed?.Invoke(this, EventArgs.Empty);
                    return;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Control && e.KeyCode == Keys.F4 && SelectedTab != null)
            {
                e.Handled = true;
                ClosePressed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
