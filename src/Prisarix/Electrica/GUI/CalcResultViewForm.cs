using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prisarix.Electrica.GUI
{
  internal partial class CalcResultViewForm : Form
  {
    /// <summary>
    /// Режим генерации отчета
    /// </summary>
    internal enum GenType
    {
      /// <summary>
      /// Автокад
      /// </summary>
      Cad,

      /// <summary>
      /// Экспорт в формат Excel
      /// </summary>
      Excel,

      /// <summary>
      /// Экспорт в формат Word
      /// </summary>
      Word
    }

    /// <summary>
    /// The three export buttons close the dialog with OK, while the close button returns Cancel.
    /// GenMode keeps its default (Cad, the first enum value) unless an export button was clicked,
    /// so callers should check the dialog result before reading GenMode.
    /// </summary>
    public CalcResultViewForm()
    {
      //Инициализация компонентов формы
      InitializeComponent();

      //Подписка на сообщения кнопок
      _acadGenButton.Click += _acadGenButton_Click;

      //Корректировка кнопок закрытия диалога
      _acadGenButton.DialogResult = DialogResult.OK;
      _excelGenButton.DialogResult = DialogResult.OK;
      _wordGenButton.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Установить записи на вывод
    /// </summary>
    /// <typeparam name="TRecord">Тип записей</typeparam>
    /// <param name="records">Список записей</param>
    public void SetRecords<TRecord>(List<TRecord> records) where TRecord : class
    {
      // Columns are built from TRecord, and the list is passed as is.
      _rtmList.SetData(typeof(TRecord), records);
    }

    /// <summary>
    /// Установить записи на вывод
    /// </summary>
    /// <typeparam name="TRecord">Тип записей</typeparam>
    /// <param name="records">Список записей</param>
    public void SetRecords<TRecord, K>(List<K> records) where TRecord : class
    {
      // Columns come from TRecord while the rows are of type K. A List<K> always converts to
      // IList, so the cast only gives null when records is null.
      _rtmList.SetData(typeof(TRecord), records as IList);
    }

    /// <summary>
    /// Режим генерации
    /// </summary>
    internal GenType GenMode { get; private set; }

    /// <summary>
    /// Имеется кнопка генерации в формат DWG
    /// </summary>
    public bool HasAcadGenButton
    {
      //Чтение состояния доступности кнопки генерации DWG
      get => _acadGenButton.Visible;
      //Запись состояния доступности кнопки генерации DWG
      set => _acadGenButton.Visible = value;
    }

    /// <summary>
    /// Имеется кнопка генерации в формат DOCX
    /// </summary>
    public bool HasWordGenButton
    {
      //Чтение состояния доступности кнопки генерации DOCX
      get => _wordGenButton.Visible;
      //Запись состояния доступности кнопки генерации DOCX
      set => _wordGenButton.Visible = value;
    }

    /// <summary>
    /// Имеется кнопка генерации в формат XLSX
    /// </summary>
    public bool HasExcelGenButton
    {
      //Чтение состояния доступности кнопки генерации XLSX
      get => _excelGenButton.Visible;
      //Запись состояния доступности кнопки генерации XLSX
      set => _excelGenButton.Visible = value;
    }

    /// <summary>
    /// Обработка сообщения: нажата кнопка 'Сгенерировать в XLSX'
    /// </summary>
    private void _excelGenButton_Click(object sender, EventArgs e)
    {
      // The click handler runs before the modal dialog returns, so GenMode is already set when
      // ShowDialog returns OK.
      GenMode = GenType.Excel;
    }

    /// <summary>
    /// Обработка сообщения: нажата кнопка 'Сгенерировать в DOCX'
    /// </summary>
    private void _wordGenButton_Click(object sender, EventArgs e)
    {
      GenMode = GenType.Word;
    }

    /// <summary>
    /// Обработка сообщения 'нажата кнопка сгенерировать в DWG"
    /// </summary>
    private void _acadGenButton_Click(object sender, EventArgs e)
    {
      GenMode = GenType.Cad;
    }
  }
}
