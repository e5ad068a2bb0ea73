using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Data
{
    /// <summary>
    /// Окно правки комплекта базы данных: свойства комплекта в таблице свойств и кнопки
    /// «OK» и «Отмена». Изменения вносятся в комплект по мере правки; результат окна говорит,
    /// принял ли их пользователь.
    /// </summary>
    internal sealed class DbObjectsEditorForm : Form
    {
        private readonly System.Windows.Forms.PropertyGrid _propertyGrid;

        public DbObjectsEditorForm()
        {
            Text = "Kit";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Size = new Size(480, 560);

            _propertyGrid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90 };
            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 40,
                Padding = new Padding(6)
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(_propertyGrid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Комплект, который правит окно; его название становится заголовком окна.
        /// </summary>
        public DbKit Kit { get; private set; }

        /// <summary>
        /// Показывает комплект в таблице свойств.
        /// </summary>
        public void SetKit(DbKit kit)
        {
            Kit = kit;
            if (kit != null && !string.IsNullOrEmpty(kit.Text))
                Text = kit.Text;
            _propertyGrid.SelectedObject = kit;
        }
    }
}
