using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Browser
{
    /// <summary>
    /// Вкладка браузера: заголовок и элемент управления, который заполняет вкладку.
    /// </summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="title">Заголовок вкладки.</param>
        /// <param name="control">Содержимое вкладки.</param>
        public TabPage(string title, Control control)
            : base(title ?? string.Empty)
        {
            Control = control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
        }

        /// <summary>
        /// Заголовок вкладки
        /// </summary>
        public string Title
        {
            get => Text;
            set => Text = value ?? string.Empty;
        }

        /// <summary>
        /// Содержимое вкладки
        /// </summary>
        public Control Control { get; }
    }
}
