using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Prisarix.Studio.Settings
{
    /// <summary>
    /// Страницы настроек: вкладка на каждую страницу, по порядку категорий и в порядке передачи
    /// внутри категории. Заголовок вкладки – текст страницы.
    /// </summary>
    public class SettingsControl : UserControl
    {
        private readonly TabControl _tabs = new TabControl();
        private IReadOnlyList<ISettingsControl> _settings = new List<ISettingsControl>();

        public SettingsControl()
        {
            Content = _tabs;
        }

        /// <summary>
        /// Страницы настроек
        /// </summary>
        public IReadOnlyList<ISettingsControl> Settings
        {
            get => _settings;
            set
            {
                _settings = value ?? new List<ISettingsControl>();
                _tabs.Items.Clear();
                foreach (var page in _settings.Where(s => s != null).GroupBy(s => s.Category ?? string.Empty).SelectMany(g => g))
                {
                    _tabs.Items.Add(new TabItem { Header = page.Text, Content = page.Control });
                }

                if (_tabs.Items.Count > 0)
                {
                    _tabs.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Применяет настройки всех страниц.
        /// </summary>
        public void ApplySettings()
        {
            foreach (var page in _settings)
            {
                page?.ApplySettings();
            }
        }
    }
}
