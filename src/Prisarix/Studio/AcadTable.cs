/*
 * Serializable data model for printing a table. AcadTableData holds the header and content row
 * heights, the text size and a name, plus an ordered list of AcadTableColumn, the rows as
 * AcadTableLineData, and lists of ImageInsertConfig and BorderConfig for pictures and frames. A
 * table is built by calling the AddColumn overloads, adding rows to Content, and appending
 * pictures and frames with AddImage and AddBorder. Colours are stored as separate alpha, red,
 * green and blue bytes and combined into a new CwColor on each read. The setters store values as
 * given, with no range or null checks.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Studio
{
    /// <summary>
    /// Данные для печати таблицы в Автокаде
    /// </summary>
    [Serializable]
    public class AcadTableData
    {
        /// <summary>
        /// Starts at 10; the setter stores any value, including zero or a negative one, unchecked.
        /// </summary>
        private double _headerHeight = 10;

        /// <summary>
        /// Высота линии заголовков, 10 мм по умолчанию
        /// </summary>
        [Property(Text = Kit.Localization.KitLocalizationDictionary.ВысотаЗаголовка,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public double HeaderLineHeight
        {
            get
            {
                return _headerHeight;
            }
            set
            {
                _headerHeight = value;
            }
        }

        /// <summary>
        /// Content rows default to the same 10 as the header row.
        /// </summary>
        private double _contentHeight = 10;

        /// <summary>
        /// Высота линии содержания, 10 мм по умолчанию
        /// </summary>
        [Property(Text = Kit.Localization.KitLocalizationDictionary.ВысотаСтрокиСодержания,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public double ContentLineHeight
        {
            get
            {
                return _contentHeight;
            }
            set
            {
                _contentHeight = value;
            }
        }

        /// <summary>
        /// The default text size of 5 is half of each default row height.
        /// </summary>
        private double _textSize = 5;

        /// <summary>
        /// Размер текста, 5 по умолчанию
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.РазмерШрифта,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public double TextSize
        {
            get
            {
                return _textSize;
            }
            set
            {
                _textSize = value;
            }
        }

        /// <summary>
        /// Starts empty so AddColumn can append at once; if the setter is given null, every
        /// AddColumn overload then throws NullReferenceException at Columns.Add.
        /// </summary>
        private List<AcadTableColumn> _columns = new List<AcadTableColumn>();

        /// <summary>
        /// Список колонок и выравнивания
        /// </summary>
        public List<AcadTableColumn> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
            }
        }

        /// <summary>
        /// Public, unlike the other backing fields, so the row list can be read or replaced either
        /// through this field or through Content, which returns the same list.
        /// </summary>
        public List<AcadTableLineData> _content = new List<AcadTableLineData>();

        /// <summary>
        /// Список данных строк
        /// </summary>
        public List<AcadTableLineData> Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// Null until assigned; no default name is given.
        /// </summary>
        private string _name;

        /// <summary>
        /// Имя таблицы
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Имя,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Appended to by AddImage; starts empty, so a table with no pictures has an empty list
        /// rather than null.
        /// </summary>
        private List<ImageInsertConfig> _imageConfigs = new List<ImageInsertConfig>();

        /// <summary>
        /// Конфигурации для вставки картинок
        /// </summary>
        public List<ImageInsertConfig> ImageConfigs
        {
            get
            {
                return _imageConfigs;
            }
            set
            {
                _imageConfigs = value;
            }
        }

        /// <summary>
        /// Appended to by AddBorder; starts empty like ImageConfigs.
        /// </summary>
        private List<BorderConfig> _borderConfigs = new List<BorderConfig>();

        /// <summary>
        /// Конфигурации для вставки рамки картинок
        /// </summary>
        public List<BorderConfig> BorderConfigs
        {
            get
            {
                return _borderConfigs;
            }
            set
            {
                _borderConfigs = value;
            }
        }

        /// <summary>
        /// Генерирует строку
        /// </summary>
        /// <returns>Строка</returns>
        public override string ToString()
        {
            // Returns Name as is, so an unnamed table gives null, not an empty string.
            return Name;
        }

        /// <summary>
        /// Добавляет колонку
        /// </summary>
        /// <param name="columnName">Колокна</param>
        /// <param name="width">Ширина колонки</param>
        /// <param name="align">Выравнивание</param>
        public void AddColumn(string columnName, double width, AcadTableAligment align)
        {
            // The only overload that takes the alignment explicitly; it returns nothing, unlike
            // the two-argument overload.
            AcadTableColumn column = new AcadTableColumn(columnName, width, align);

            Columns.Add(column);
        }

        /// <summary>
        /// Returns the new column so callers can adjust it further; the two-argument
        /// AcadTableColumn constructor makes it centre-aligned. The overload taking a bool and the
        /// name-only overload both build on this one.
        /// </summary>
        public AcadTableColumn AddColumn(string columnName, double width)
        {
            AcadTableColumn column = new AcadTableColumn(columnName, width);

            Columns.Add(column);

            return column;
        }

        /// <summary>
        /// Добавляет колонку
        /// </summary>
        /// <param name="columnName">Колокна</param>
        /// <param name="width">Ширина колонки</param>
        /// <param name="IsDigit">Является ли колонка числовой</param>
        public void AddColumn(string columnName, double width, bool IsDigit)
        {
            var column = AddColumn(columnName, width);
            // UseType is set so the IsDigit value passed here is taken as the column type, instead
            // of being left to be worked out by analysis.
            column.UseType = true;
            column.IsDigit = IsDigit;
        }

        /// <summary>
        /// Добавляет колонку, с шириной 30, и выравниванием по центру
        /// </summary>
        /// <param name="columnName">Колокна</param>
        public void AddColumn(string columnName)
        {
            // Goes through the two-argument overload, so the column is 30 wide and centre-aligned;
            // the returned column is discarded.
            AddColumn(columnName, 30);
        }

        /// <summary>
        /// Добавляет колонку
        /// </summary>
        /// <param name="columnInfo">Информация о колонке</param>
        /// <param name="isPrintHead">Нужно ли печатать заголовок</param>
        public void AddColumn(ColumnInfo columnInfo, bool isPrintHead)
        {
            // Stays empty when isPrintHead is false, so the column is still added with its width
            // but with a blank header.
            string header = string.Empty;

            if (isPrintHead)
            {
                string text = string.Empty;
                if (columnInfo.Text != null)
                {
                    // Text is treated as a localization key and replaced by its localized string.
                    text = LocalizationManager.Localize(columnInfo.Text);
                }

                string name = string.Empty;
                if (columnInfo.Name != null)
                {
                    name = columnInfo.Name;
                }

                // Localized text takes precedence; Name is used only when the localized text is
                // null or empty. For example, Text null and Name "Qty" give the header "Qty"; both
                // null give an empty header.
                header = string.IsNullOrEmpty(text) ? name : text;
            }

            // Columns added from a ColumnInfo are always left-aligned and take the ColumnInfo
            // width, unlike the centre default of the two-argument overload. A null columnInfo
            // throws NullReferenceException.
            AcadTableColumn column = new AcadTableColumn(header, columnInfo.Width, AcadTableAligment.LEFT_ALIGMENT);

            Columns.Add(column);
        }

        public void AddImage(ImageInsertConfig config)
        {
            ImageConfigs.Add(config);
        }

        public void AddBorder(BorderConfig config)
        {
            BorderConfigs.Add(config);
        } 
    }

    /// <summary>
    /// Describes one column: header text, width, alignment, font colour and numeric-type flags.
    /// With the parameterless constructor a column has an empty name, width 20, left alignment and
    /// opaque black text.
    /// </summary>
    [Serializable]
    public class AcadTableColumn
    {
        private string _name = string.Empty;

        private double _width = 20;

        /// <summary>
        /// Left is the default only for the parameterless constructor; the two-argument constructor
        /// passes centre alignment instead.
        /// </summary>
        private AcadTableAligment _aligment = AcadTableAligment.LEFT_ALIGMENT;

        /// <summary>
        /// Alpha 255 with red, green and blue at 0 makes the default font colour opaque black.
        /// </summary>
        private byte _fontColorA = 255;

        private byte _fontColorR = 0;

        private byte _fontColorG = 0;

        private byte _fontColorB = 0;

        private bool _isDigit = false;

        /// <summary>
        /// False by default, meaning IsDigit has not been set explicitly; the AddColumn overload
        /// taking a bool sets both.
        /// </summary>
        private bool _useType = false;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AcadTableColumn()
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя колонки</param>
        /// <param name="width">Ширина колнки</param>
        /// <param name="aligment">Выравнивание колонки</param>
        public AcadTableColumn(string name, double width, AcadTableAligment aligment)
        {
            // Assigns through the properties, whose setters only store the value, so the name may
            // be null and the width may be any number.
            Name = name;
            Width = width;
            Aligment = aligment;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя колонки</param>
        /// <param name="width">Ширина колнки</param>
        public AcadTableColumn(string name, double width)
            : this(name, width, AcadTableAligment.CENTER_ALIGMENT)
        {
        }
        
        /// <summary>
        /// Имя колонки
        /// </summary>
        [ColumnInfo(Name = "Имя",
                    Text = PlatformLocalizationDictionary.Имя,
                    Width = 30,
                    ColumnNumber = 1)]
        [Property(Text = PlatformLocalizationDictionary.Имя,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Ширина колонки
        /// </summary>
        [ColumnInfo(Name = "Ширина",
                    Text = PlatformLocalizationDictionary.Ширина,
                    Width = 10,
                    ColumnNumber = 2)]
        [Property(Text = PlatformLocalizationDictionary.Ширина,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// Выравнивание текста в колонке
        /// </summary>
        [ColumnInfo(Name = "Выравнивание",
                    Text = Kit.Localization.KitLocalizationDictionary.Выравнивание,
                    Width = 30,
                    ColumnNumber = 3)]
        [Property(Text = Kit.Localization.KitLocalizationDictionary.Выравнивание,
                  Category = PlatformLocalizationDictionary.Таблица)]
        public AcadTableAligment Aligment
        {
            get
            {
                return _aligment;
            }
            set
            {
                _aligment = value;
            }
        }

        /// <summary>
        /// Цвет шрифта
        /// </summary>
        public CwColor FontColor
        {
            get
            {
                // Built anew from the four bytes on every read, so there is no setter: the colour
                // is changed only through FontColorA, FontColorR, FontColorG and FontColorB.
                return new CwColor(FontColorA, FontColorR, FontColorG, FontColorB);
            }
        }

        /// <summary>
        /// Синий цвет шрифта
        /// </summary>
        public byte FontColorB
        {
            get
            {
                return _fontColorB;
            }
            set
            {
                _fontColorB = value;
            }
        }

        /// <summary>
        /// Зеленый цвет шрифта
        /// </summary>
        public byte FontColorG
        {
            get
            {
                return _fontColorG;
            }
            set
            {
                _fontColorG = value;
            }
        }

        /// <summary>
        /// Красный цвет шрифта
        /// </summary>
        public byte FontColorR
        {
            get
            {
                return _fontColorR;
            }
            set
            {
                _fontColorR = value;
            }
        }

        /// <summary>
        /// Прозрачность шрифта
        /// </summary>
        public byte FontColorA
        {
            get
            {
                return _fontColorA;
            }
            set
            {
                _fontColorA = value;
            }
        }

        /// <summary>
        /// Является ли колонка числовой
        /// </summary>
        public bool IsDigit
        {
            get
            {
                return _isDigit;
            }
            set
            {
                _isDigit = value;
            }
        }

        /// <summary>
        /// Определяет должен ли тип задаваться руками или можно определить путем анализа
        /// </summary>
        public bool UseType
        {
            get
            {
                return _useType;
            }
            set
            {
                _useType = value;
            }
        }
    }

    /// <summary>
    /// Класс, объединяющий информацию о строке таблицы для передачи мето,у печати таблицы
    /// </summary>
    [Serializable]
    public class AcadTableLineData
    {
        /// <summary>
        /// Row colour alpha starts at 255 and red, green and blue at 0, so a row with no colour set
        /// is opaque black.
        /// </summary>
        private byte _colorA = 255;

        /// <summary>
        /// Цвет строки
        /// </summary>
        public CwColor RowColor
        {
            get
            {
                // A new CwColor is built from the current bytes on each read; the argument order
                // is alpha, red, green, blue, as in AcadTableColumn.FontColor.
                return new CwColor(ColorA,ColorR, ColorG, ColorB);
            }
        }

        private byte _colorB;

        /// <summary>
        /// Синий цвет колонки
        /// </summary>
        public byte ColorB
        {
            get
            {
                return _colorB;
            }
            set
            {
                _colorB = value;
            }
        }

        private byte _colorG;

        /// <summary>
        /// Зеленый цвет колонки
        /// </summary>
        public byte ColorG
        {
            get
            {
                return _colorG;
            }
            set
            {
                _colorG = value;
            }
        }

        private byte _colorR;

        /// <summary>
        /// Красный цвет колонки
        /// </summary>
        public byte ColorR
        {
            get
            {
                return _colorR;
            }
            set
            {
                _colorR = value;
            }
        }


        /// <summary>
        /// Прозрачность цвета колонки
        /// </summary>
        public byte ColorA
        {
            get
            {
                return _colorA;
            }
            set
            {
                _colorA = value;
            }
        }


        /// <summary>
        /// Readonly and exposed only through a getter, so the list cannot be replaced, but any
        /// caller can add, remove or reorder its cells.
        /// </summary>
        private readonly List<string> _fields = new List<string>();

        /// <summary>
        /// Список полей с данными
        /// </summary>
        public List<string> Fields
        {
            get
            {
                return _fields;
            }
        }

        public void AddField(string str)
        {
            // Appends one cell at the end; null and duplicates are accepted as given.
            Fields.Add(str);
        }
    }

    /// <summary>
    /// Placement of one picture: a file path, four integer edges, and a width and height as
    /// doubles. The constructor takes the edges in left, top, right, bottom order, while the
    /// properties are declared left, right, top, bottom, so positional calls must follow the
    /// constructor order.
    /// </summary>
    [Serializable]
    public class ImageInsertConfig
    {
        public ImageInsertConfig()
        {
        }

        public ImageInsertConfig(string path, int left, int top, int right, int bottom, double width,  double height)
        {
            Path = path;
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            Width = width;
            Height = height;
        }  

        /// <summary>
        /// Stored as given; there is no check that the path is non-null or that the file exists.
        /// </summary>
        public string Path { get; set; }

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>
    /// Frame placement with the same four integer edges as ImageInsertConfig, but without a path or
    /// size; the constructor again takes left, top, right, bottom.
    /// </summary>
    [Serializable]
    public class BorderConfig
    {
        public BorderConfig()
        {
        }

        public BorderConfig(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }  

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }
    }
}
