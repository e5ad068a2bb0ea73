/*
 * Renders one PropertyContainerViewModel as a WPF grid built in code. Every change of the
 * ViewModel dependency property discards all children, rows and columns and rebuilds them.
 * RebuildGrid walks the optional parts in a fixed order: header, type, ModelId, exportable
 * properties, then the collapsible EVOS block. It hands each part a running row index, and each
 * Add method appends its own RowDefinition, so indices and definitions stay in step. Colours and
 * styles come by key through FindResource, which throws if a key cannot be resolved from this
 * element's lookup path. Margins, sizes and icon geometry come from GridStaticResources.
 */
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Evos.Api.Model.Output;
using OutputLevel = Evos.Api.Model.Output.OutputLevel;
using static Prisarix.CAE.Evos.Ui.EvosTreeLog.Views.GridStaticResources;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Views
{
    using Geometry = System.Windows.Media.Geometry;

    /// <summary>
    /// Сетка отображения свойств объекта Evos.
    /// </summary>
    public sealed class PropertyContainerGrid : Grid
    {
        #region Иконки для отображения status свойств
        /// <summary>
        /// Геометрия иконки "ключик" для именованных свойств.
        /// </summary>
        private static readonly Geometry KeyIconGeometry =
                Geometry.Parse(KeyIconGeometryData);

        /// <summary>
        /// Геометрия треугольника с предупреждением.
        /// </summary>
        private static readonly Geometry WarningTriangleGeometry =
                Geometry.Parse(WarningTriangleGeometryData);
        #endregion
        #region Dependency Properties
        /// <summary>
        /// Свойство ViewModel.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(nameof(ViewModel),
                typeof(PropertyContainerViewModel),
                typeof(PropertyContainerGrid),
                new PropertyMetadata(null, OnViewModelChanged));

        /// <summary>
        /// ViewModel с данными.
        /// </summary>
        public PropertyContainerViewModel? ViewModel
        {
            get => (PropertyContainerViewModel?)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Обработчик изменения ViewModel.
        /// </summary>
        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs after each actual value change. A null new value still rebuilds, leaving only
            // the two empty column definitions.
            if (d is PropertyContainerGrid grid)
                grid.RebuildGrid(e.NewValue as PropertyContainerViewModel);
        }
        #endregion

        /// <summary>
        /// Фоновая кисть строки таблицы.
        /// </summary>
        /// <param name="rowIndex">Номер строки (0 и далее).</param>
        /// <returns>Кисть для фона строки.</returns>
        private Brush GetAlternatingRowBackground(int rowIndex) =>
                rowIndex % 2 != 0
                        ? (Brush)FindResource(OddRowBackground)
                        : (Brush)FindResource(EvenRowBackground);

        /// <summary>
        /// Цвет текста значения в зависимости от того, пуст ли он.
        /// </summary>
        private Brush GetValueForeground(bool isEmpty) =>
            isEmpty ? (Brush)FindResource(EmptyValueForeground) : (Brush)FindResource(ValueTextForeground);

        /// <summary>
        /// Создаёт TextBlock для имени свойства БД.
        /// Жирный шрифт — свойство включено в файл экспорта (требуется для расчёта).
        /// </summary>
        private TextBlock CreateExportablePropertyNameTextBlock(ExportablePropertyViewModel propertyViewModel) =>
            new TextBlock
            {
                Text = propertyViewModel.Name,
                FontWeight = FontWeights.SemiBold,
                Style = (Style)FindResource(NameTextStyle)
            };

        /// <summary>
        /// Применяет цветовое выделение к Border и TextBlock свойства БД в зависимости от статуса.
        /// Нормальные статусы (Success, DefaultValue) выделения не получают;
        /// все остальные статусы получают цвета предупреждения Warning, что
        /// покрывает новые/неизвестные статусы без ошибок компиляции.
        /// </summary>
        private void ApplyExportablePropertyStatusStyle(Border border, TextBlock textBlock,
                                                        SettingPropertyResult status)
        {
            // Success and DefaultValue keep whatever colours the caller's style gives. Any other
            // status value falls through to the warning brushes.
            if (status == SettingPropertyResult.Success || status == SettingPropertyResult.DefaultValue)
            {
                return;
            }

            // These are local values, so in WPF they override the BorderBrush and Foreground
            // setters of the Style the caller already assigned.
            border.BorderBrush = (Brush)FindResource(FlatTagWarningBorderBrush);
            textBlock.Foreground = (Brush)FindResource(FlatTagWarningForeground);
        }

        /// <summary>
        /// Создает ячейку имени свойства.
        /// </summary>
        /// <param name="text">Имя свойства.</param>
        /// <param name="fontWeight">Начертание шрифта.</param>
        /// <returns>Контейнер ячейки имени свойства.</returns>
        private Border CreateNameCell(string text, FontWeight fontWeight) =>
            new Border
            {
                Style = (Style)FindResource(NameCellStyle),
                Child = new TextBlock
                {
                    Text = text,
                    FontWeight = fontWeight,
                    Style = (Style)FindResource(NameTextStyle)
                }
            };

        /// <summary>
        /// Создаёт ячейку значения свойства.
        /// </summary>
        /// <param name="text">Значение свойства.</param>
        /// <param name="foreground">Цвет текста.</param>
        /// <param name="background">Фон ячейки.</param>
        /// <returns>Контейнер ячейки значения свойства.</returns>
        private Border CreateValueCell(string text, Brush foreground, Brush background) =>
            new Border
            {
                Style = (Style)FindResource(ValueCellStyle),
                Background = background,
                Child = new TextBlock
                {
                    Text = text,
                    Foreground = foreground,
                    VerticalAlignment = VerticalAlignment.Center
                }
            };

        /// <summary>
        /// Размещает элемент в сетке с указанными координатами и растяжкой.
        /// </summary>
        private static void PlaceInGrid(Panel grid, UIElement element,
                                        int row, int column, int columnSpan = 1)
        {
            SetRow(element, row);
            SetColumn(element, column);
            // A span of 1 is already the attached default, so it is only written for wider cells.
            // Row, column and span are attached before the element joins the panel's Children.
            if (columnSpan > 1) SetColumnSpan(element, columnSpan);
            grid.Children.Add(element);
        }
        #region Логика построения сетки

        /// <summary>
        /// Перестраивает сетку на основе новых данных.
        /// </summary>
        private void RebuildGrid(PropertyContainerViewModel? vm)
        {
            // Clearing all three collections first lets the grid be rebuilt on every ViewModel
            // change without leftover rows or duplicated columns.
            Children.Clear();
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();

            // Определяем колонки с шириной по умолчанию
            ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Auto),
                MinWidth = NameColumnMinWidth
            });
            // Column 0 sizes to its widest name but never below NameColumnMinWidth (350). Column 1
            // takes all remaining width for values.
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // With no ViewModel, or no Container, nothing else is shown, even if Header or other
            // fields are set.
            if (vm?.Container == null)
                return;

            // Each optional row takes the next index only when it is present. For example, with no
            // Header but a SourceObjectHeader and a ModelId, the type row is 0 and the ModelId row
            // is 1.
            var row = 0;

            // Заголовок
            if (!string.IsNullOrEmpty(vm.Header))
                AddHeaderRow(vm.Header, vm.Level, row++);

            // Тип объекта
            if (!string.IsNullOrEmpty(vm.SourceObjectHeader))
                AddTypeRow(vm.SourceObjectHeader, row++);

            // ModelId
            if (!string.IsNullOrEmpty(vm.ModelId))
                AddSimpleRow($"ModelId: {vm.ModelId}", row++);

            // Экспортируемые свойства (имена из БД). Общий случай — развёрнутые строки;
            // частный (все значения пусты) — компактный ряд имён свойств.
            // В обоих случаях имена выделяются по статусу расчёта (Success / DefaultValue — без выделения,
            // остальные — выделение) и остаются полужирными независимо от статуса.
            if (vm.ExportableProperties is { Count: > 0 })
            {
                // Only a null label falls back to the localized text. An empty string is kept and
                // yields a header of just a colon.
                var label = vm.ExportablePropertiesSectionLabel
                             ?? LocalizationManagerExtension.GetLocalizedString(
                            GalmeriaEvosToolsLocalizationDictionary.ЭкспортируемыеКлючевыеСвойства);
                AddSectionHeader($"{label}:",
                                 row++);

                // The compact list is chosen only when every entry is non-null and empty. Three
                // empty properties become one wrap-panel row. One filled value, or a single null
                // entry, switches to one full row per non-null property.
                if (vm.ExportableProperties.All(p => p != null && p.IsEmpty))
                {
                    AddFlatPropertyList(vm.ExportableProperties, row++);
                }
                else
                {
                    // Full rows are placed directly in this grid, one row index per property; a
                    // null entry here is skipped and takes no row.
                    foreach (var prop in vm.ExportableProperties.Where(p => p != null))
                        AddExportablePropertyRow(this, prop, row++);
                }
            }

            // Дополнительные свойства EVOS
            if (vm.EvosProperties is { Count: > 0 })
                AddEvosExpanderSection(vm.EvosProperties, vm.HasEvosErrors, row);
        }

        /// <summary>
        /// Добавляет простую строку, растягивающуюся на всю ширину.
        /// </summary>
        private void AddSimpleRow(string text, int rowIndex)
        {
            // One RowDefinition per call keeps the caller's running index equal to the new row's
            // position.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var textBlock = new TextBlock
            {
                Text = text,
                Margin = SimpleRowMargin,
                Padding = SimpleRowPadding
            };
            // A column span of 2 stretches the text across both the name and value columns.
            PlaceInGrid(this, textBlock, rowIndex, 0, 2);
        }

        /// <summary>
        /// Отображает только имена свойств.
        /// </summary>
        private void AddFlatPropertyList(IReadOnlyList<ExportablePropertyViewModel> properties, int rowIndex)
        {
            // All names share one auto-height row. The WrapPanel flows them left to right and
            // moves to a new line when the width runs out.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var wrap = new WrapPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = FlatPanelMargin
            };

            // Both styles are resolved once before the loop and reused for every tag.
            var tagStyle = (Style)FindResource(FlatTagStyle);
            var nameTextStyle = (Style)FindResource(NameTextStyle);

            foreach (var prop in properties)
            {
                if (prop is null)
                    continue;

                var textBlock = CreateExportablePropertyNameTextBlock(prop);
                textBlock.Style = nameTextStyle;

                var border = new Border { Style = tagStyle, Child = textBlock };
                // Called after the border's Style is set, so the status colours land as local
                // values above the tag style.
                ApplyExportablePropertyStatusStyle(border, textBlock, prop.Status);
                wrap.Children.Add(border);
            }

            PlaceInGrid(this, wrap, rowIndex, 0, 2);
        }

        /// <summary>
        /// Добавляет строку с экспортируемым свойством из БД.
        /// </summary>
        private void AddExportablePropertyRow(Grid targetGrid, ExportablePropertyViewModel prop, int rowIndex)
        {
            // targetGrid receives the RowDefinition and both cells, while the resources still
            // resolve from this grid.
            targetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var nameText = CreateExportablePropertyNameTextBlock(prop);

            var nameCell = new Border
            {
                Style = (Style)FindResource(NameCellStyle),
                Child = nameText
            };

            // Status colouring goes on the name cell only. The value cell keeps its own foreground
            // and background.
            ApplyExportablePropertyStatusStyle(nameCell, nameText, prop.Status);

            PlaceInGrid(targetGrid, nameCell, rowIndex, 0);

            // rowIndex is the position in the outer grid, so stripe parity counts the rows above.
            // With header, type row and section header at 0 to 2, the first property sits at row 3
            // and gets the odd background.
            var valueCell = CreateValueCell(
                    prop.Value,
                    GetValueForeground(prop.IsEmpty),
                    GetAlternatingRowBackground(rowIndex));

            PlaceInGrid(targetGrid, valueCell, rowIndex, 1);
        }

        /// <summary>
        /// Добавляет секцию дополнительных свойств в сворачиваемом блоке.
        /// </summary>
        private void AddEvosExpanderSection(IReadOnlyList<EvosPropertyViewModel> properties, bool hasErrors, int rowIndex)
        {
            // The whole EVOS block occupies a single auto-height row of the outer grid. Its
            // properties live in the nested grid.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The columns are key icon, name (at least EvosNameColumnMinWidth, 100) and value,
            // which takes the rest of the width.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto), MinWidth = EvosNameColumnMinWidth },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
                Margin = EvosGridMargin
            };

            // Resolved once and shared by every key cell and value border built in the loop.
            var nameCellBg = (Brush)FindResource(NameCellBackground);
            var borderBrush = (Brush)FindResource(CellBorderBrush);
            var valueStyle = (Style)FindResource(ValueCellStyle);

            // innerRow counts rows of the nested grid only, so stripe parity restarts at 0 here
            // whatever the outer row index is.
            int innerRow = 0;
            foreach (var prop in properties)
            {
                // A row is added for every entry, null ones included, which keeps innerRow aligned
                // with grid.RowDefinitions.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Only key properties get a cell in column 0. For all other rows that column stays
                // empty.
                if (prop?.IsKey == true)
                {
                    var keyCell = new Border
                    {
                        Background = nameCellBg,
                        BorderBrush = borderBrush,
                        BorderThickness = KeyIconCellBorderThickness,
                        Padding = KeyIconCellPadding,
                        Child = CreateKeyIcon()
                    };
                    PlaceInGrid(grid, keyCell, innerRow, 0);
                }

                // Names in the EVOS block use normal weight, unlike the semibold exportable names.
                // A null entry gives a null name.
                var nameCell = CreateNameCell(prop?.Name, FontWeights.Normal);
                PlaceInGrid(grid, nameCell, innerRow, 1);

                // Values that EvosPropertyValue.IsValueEmpty judges empty show the localized
                // placeholder. Otherwise a non-null entry is turned into readable text, and a null
                // entry never reaches GetReadablePresentation.
                var valueText = EvosPropertyValue.IsValueEmpty(prop?.Value)
                        ? LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НеЗаполнено)
                        : prop != null ? EvosUiExtensions.GetReadablePresentation(prop.Value) : null;

                // The text colour follows the IsEmpty flag, not the IsValueEmpty check that chose
                // the text above.
                var valueTextBlock = new TextBlock
                {
                    Text = valueText,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = GetValueForeground(prop?.IsEmpty ?? false)
                };

                var valueBorder = new Border
                {
                    Style = valueStyle,
                    Background = GetAlternatingRowBackground(innerRow),
                    Child = valueTextBlock
                };

                PlaceInGrid(grid, valueBorder, innerRow, 2);
                innerRow++;
            }

            // In WPF a Transparent background is hit-tested where a null one is not. So
            // IsMouseOver is true over the gaps between cells too, which the tooltip handler below
            // relies on.
            var contentWrapper  = new Border
            {
                Background = Brushes.Transparent,
                Child = grid
            };

            var headerPanel = new StackPanel { Orientation = Orientation.Horizontal };
            var headerText = new TextBlock
            {
                Text = LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.СвойстваСод),
                FontStyle = FontStyles.Italic,
                Foreground = (Brush)FindResource(SectionHeaderForeground),
                VerticalAlignment = VerticalAlignment.Center
            };
            headerPanel.Children.Add(headerText);

            // The warning icon is appended after the label text in the horizontal header panel.
            if (hasErrors)
                headerPanel.Children.Add(CreateWarningIcon());

            // The block starts collapsed, and the zero border thickness drops the Expander's
            // default frame.
            var expander = new Expander
            {
                Header = headerPanel,
                Content = contentWrapper,
                IsExpanded = false,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                BorderThickness = new Thickness(0),
                ToolTip = LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НажмитеЧтобыРазвернутьСвернуть)
            };

            // Подавляет подсказку родительского Expander, пока курсор над внутренней сеткой
            expander.ToolTipOpening += (_, e) =>
            {
                // Marking ToolTipOpening as handled cancels the expander's tooltip, so it opens
                // only over the header area.
                if (contentWrapper.IsMouseOver)
                    e.Handled = true;
            };

            // The expander spans both outer columns at the row index the caller passed.
            PlaceInGrid(this, expander, rowIndex, 0, 2);
        }

        /// <summary>
        /// Создает иконку предупреждения незаполненного ключевого свойства.
        /// </summary>
        /// <returns>Элемент иконки предупреждения.</returns>
        private UIElement CreateWarningIcon()
        {
            // A Grid with no row or column definitions stacks its children in one cell. The "!"
            // text, added later, therefore draws on top of the triangle.
            var stack = new Grid
            {
                Margin = WarningIconMargin,
                VerticalAlignment = VerticalAlignment.Center,
                ToolTip = LocalizationManagerExtension.GetLocalizedString(
                        GalmeriaEvosToolsLocalizationDictionary.ИмеютсяНезаполненныеКлючевыеСвойства)
            };
            stack.Children.Add(new Path
            {
                Data = WarningTriangleGeometry,
                Fill = (Brush)FindResource(WarningIconFill)
            });
            // WarningBadgeMargin pushes the badge 2 units down, toward the wide base of a triangle
            // whose apex is at the top.
            stack.Children.Add(new TextBlock
            {
                Text = "!",
                Foreground = (Brush)FindResource(WarningBadgeForeground),
                FontWeight = FontWeights.ExtraBold,
                FontSize = WarningBadgeFontSize,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = WarningBadgeMargin
            });
            return stack;
        }

        /// <summary>
        /// Создаёт иконку ключевого свойства.
        /// </summary>
        /// <returns>Элемент иконки ключа.</returns>
        private UIElement CreateKeyIcon()
        {
            // Every key icon reuses the one KeyIconGeometry parsed when the class is first used.
            // Only fill, margin and tooltip are set per instance.
            var path = new Path
            {
                Data = KeyIconGeometry,
                Fill = (Brush)FindResource(KeyIconFill),
                VerticalAlignment = VerticalAlignment.Center,
                Margin = KeyIconMargin,
                ToolTip = LocalizationManagerExtension.GetLocalizedString(
                        GalmeriaEvosToolsLocalizationDictionary.КлючевоеСвойство)
            };
            return path;
        }

        /// <summary>
        /// Добавляет строку с заголовком (имя объекта).
        /// </summary>
        private void AddHeaderRow(string text, OutputLevel level, int rowIndex)
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Only Warn switches to the warning colours. Error and every other level use the
            // normal header brushes.
            var isWarning = level == OutputLevel.Warn;
            var textBlock = new TextBlock
            {
                Text = text,
                FontWeight = FontWeights.Bold,
                Foreground = (Brush)FindResource(isWarning ? HeaderWarningForeground : HeaderForeground),
                Margin = HeaderRowMargin,
                Background = (Brush)FindResource(isWarning ? HeaderWarningBackground : HeaderBackground)
            };
            PlaceInGrid(this, textBlock, rowIndex, 0, 2);
        }

        /// <summary>
        /// Добавляет строку "тип объекта".
        /// </summary>
        private void AddTypeRow(string text, int rowIndex)
        {
            // Unlike the header row, the type row keeps the default colours and adds inner
            // padding.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var textBlock = new TextBlock
            {
                Text = text,
                FontWeight = FontWeights.Bold,
                Margin = TypeRowMargin,
                Padding = TypeRowPadding
            };
            PlaceInGrid(this, textBlock, rowIndex, 0, 2);
        }

        /// <summary>
        /// Добавляет заголовок секции.
        /// </summary>
        private void AddSectionHeader(string text, int rowIndex)
        {
            // Section headers use the same italic style and SectionHeaderForeground colour as the
            // EVOS expander's header text.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var textBlock = new TextBlock
            {
                Text = text,
                FontStyle = FontStyles.Italic,
                Foreground = (Brush)FindResource(SectionHeaderForeground),
                Margin = SectionHeaderMargin
            };
            PlaceInGrid(this, textBlock, rowIndex, 0, 2);
        }
        #endregion
    }
}
