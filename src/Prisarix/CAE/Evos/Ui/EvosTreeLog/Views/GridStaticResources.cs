using System.Windows;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Views
{
    /// <summary>
    /// Статические ресурсы сетки свойств.
    /// </summary>
    internal static class GridStaticResources
    {
        #region Геометрия иконок
        /// <summary>
        /// Путь иконки ключевого свойства (ключ).
        /// </summary>
        public const string KeyIconGeometryData = "M 3,6 A 3,3 0 1 1 3,12 A 3,3 0 0 1 3,6 " +
                                                  "M 6,9 L 12,9 L 12,11 L 10,11 L 10,13 L 8,13 L 8,11 L 6,11 Z";
        /// <summary>
        /// Путь треугольника с предупреждением.
        /// </summary>
        public const string WarningTriangleGeometryData = "M 0,14 L 14,14 L 7,0 Z";
        #endregion

        #region Отступы сетки
        /// <summary>
        /// Отступ для строки-заголовка.
        /// </summary>
        public static readonly Thickness HeaderRowMargin = new Thickness(0, 5, 0, 5);
        /// <summary>
        /// Отступ для строки-типа.
        /// </summary>
        public static readonly Thickness TypeRowMargin = new Thickness(0, 0, 0, 5);
        /// <summary>
        /// Внутренний отступ строки-типа.
        /// </summary>
        public static readonly Thickness TypeRowPadding = new Thickness(5, 2, 5, 2);
        /// <summary>
        /// Отступ для простых строк сетки (на всю ширину).
        /// </summary>
        public static readonly Thickness SimpleRowMargin = new Thickness(0, 0, 0, 2);
        /// <summary>
        /// Внутренний отступ простых строк сетки.
        /// </summary>
        public static readonly Thickness SimpleRowPadding = new Thickness(5, 0, 5, 0);
        /// <summary>
        /// Отступ заголовка секции свойств.
        /// </summary>
        public static readonly Thickness SectionHeaderMargin = new Thickness(0, 5, 0, 2);
        /// <summary>
        /// Отступ WrapPanel экспортируемых ключевых свойств.
        /// </summary>
        public static readonly Thickness FlatPanelMargin = new Thickness(0, 2, 0, 4);
        /// <summary>
        /// Отступ Grid дополнительных свойств EVOS.
        /// </summary>
        public static readonly Thickness EvosGridMargin = new Thickness(10, 0, 0, 5);
        /// <summary>
        /// Рамка ячейки иконки ключа.
        /// </summary>
        public static readonly Thickness KeyIconCellBorderThickness = new Thickness(0, 0, 0, 1);
        /// <summary>
        /// Внутренний отступ ячейки иконки ключа.
        /// </summary>
        public static readonly Thickness KeyIconCellPadding = new Thickness(2);
        /// <summary>
        /// Отступ иконки ключа.
        /// </summary>
        public static readonly Thickness KeyIconMargin = new Thickness(0, 0, 2, 0);
        /// <summary>
        /// Отступ иконки предупреждения.
        /// </summary>
        public static readonly Thickness WarningIconMargin = new Thickness(10, 0, 0, 0);
        /// <summary>
        /// Отступ бейджа « !» (восклицательный знак) на иконке предупреждения.
        /// </summary>
        public static readonly Thickness WarningBadgeMargin = new Thickness(0, 2, 0, 0);
        #endregion

        #region Числовые параметры
        /// <summary>
        /// Минимальная ширина колонки имён.
        /// </summary>
        public const double NameColumnMinWidth = 350d;
        /// <summary>
        /// Минимальная ширина колонки имён в Grid дополнительных свойств.
        /// </summary>
        public const double EvosNameColumnMinWidth = 100d;
        /// <summary>
        /// Размер шрифта бейджа « !» на иконке предупреждения.
        /// </summary>
        public const double WarningBadgeFontSize = 10d;
        #endregion

        #region Ключи StaticResource из LightPropertyGridThemeResources.xaml
        /// <summary>Фон чётной строки.</summary>
        public const string EvenRowBackground = "PropertyGrid.EvenRow.Background";
        /// <summary>Фон нечётной строки.</summary>
        public const string OddRowBackground = "PropertyGrid.OddRow.Background";
        /// <summary>Цвет пустого значения.</summary>
        public const string EmptyValueForeground = "PropertyGrid.EmptyValue.Foreground";
        /// <summary>Цвет значения.</summary>
        public const string ValueTextForeground = "PropertyGrid.ValueText.Foreground";
        /// <summary>Стиль ячейки имени.</summary>
        public const string NameCellStyle = "PropertyGrid.NameCellStyle";
        /// <summary>Стиль текста имени.</summary>
        public const string NameTextStyle = "PropertyGrid.NameTextStyle";
        /// <summary>Стиль ячейки значения.</summary>
        public const string ValueCellStyle = "PropertyGrid.ValueCellStyle";
        /// <summary>Стиль «плашки» ключевого свойства.</summary>
        public const string FlatTagStyle = "PropertyGrid.FlatTagStyle";
        /// <summary>Фон ячейки имени в Grid дополнительных свойств.</summary>
        public const string NameCellBackground = "PropertyGrid.NameCell.Background";
        /// <summary>Цвет рамки ячейки.</summary>
        public const string CellBorderBrush = "PropertyGrid.Cell.BorderBrush";
        /// <summary>Цвет заголовка секции.</summary>
        public const string SectionHeaderForeground = "PropertyGrid.SectionHeader.Foreground";
        /// <summary>Цвет текста заголовка.</summary>
        public const string HeaderForeground = "PropertyGrid.Header.Foreground";
        /// <summary>Фон заголовка.</summary>
        public const string HeaderBackground = "PropertyGrid.Header.Background";
        /// <summary>Цвет текста заголовка с предупреждением.</summary>
        public const string HeaderWarningForeground = "PropertyGrid.Header.Warning.Foreground";
        /// <summary>Фон заголовка с предупреждением.</summary>
        public const string HeaderWarningBackground = "PropertyGrid.Header.Warning.Background";
        /// <summary>Заливка треугольника предупреждения.</summary>
        public const string WarningIconFill = "PropertyGrid.WarningIcon.Fill";
        /// <summary>Цвет бейджа « !».</summary>
        public const string WarningBadgeForeground = "PropertyGrid.WarningIcon.Badge.Foreground";
        /// <summary>Заливка иконки ключа.</summary>
        public const string KeyIconFill = "PropertyGrid.KeyIcon.Fill";
        /// <summary>Рамка плашки-свойства с ошибкой (Failed).</summary>
        public const string FlatTagFailedBorderBrush = "PropertyGrid.FlatTag.Failed.BorderBrush";
        /// <summary>Шрифт плашки-свойства с ошибкой (Failed).</summary>
        public const string FlatTagFailedForeground = "PropertyGrid.FlatTag.Failed.Foreground";
        /// <summary>Рамка плашки-свойства с предупреждением (Warning).</summary>
        public const string FlatTagWarningBorderBrush = "PropertyGrid.FlatTag.Warning.BorderBrush";
        /// <summary>Цвет текста плашки-свойства с предупреждением (Warning).</summary>
        public const string FlatTagWarningForeground = "PropertyGrid.FlatTag.Warning.Foreground";
        /// <summary>Рамка плашки-свойства пропущено (Skipped).</summary>
        public const string FlatTagSkippedBorderBrush = "PropertyGrid.FlatTag.Skipped.BorderBrush";
        /// <summary>Шрифт плашки-свойства пропущено (Skipped).</summary>
        public const string FlatTagSkippedForeground = "PropertyGrid.FlatTag.Skipped.Foreground";
        #endregion
    }
}
