using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using IObjectItem = Prisarix.Studio.Solution.IObjectItem;

namespace Prisarix.CAE
{
	/// <summary>
	/// Документ AutoCAD
	/// </summary>
	public class DwgDocument : IObjectItem, ISetDocument, BrineRiaDirty, Project.DwgDocument.IDwgDocument
	{
		/// <summary>
		/// Соответствие единицам измерения в документе
		/// </summary>
		private double _acadScale = 1;

		/// <summary>
		/// Every paper-data read and write goes through this service, keyed by Path.
		/// </summary>
		readonly IEngProjectService _engProjectService;

		/// <summary>
		/// Масштаб бумаги
		/// </summary>
		private double _paperScale = 100;

		/// <summary>
		/// Имя бумаги в ОКС
		/// </summary>
		private string _paperName = string.Empty;

		/// <summary>
		/// Конструктор
		/// </summary>
		public DwgDocument()
			: this(string.Empty) 
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="path">Имя фала</param>
		public DwgDocument(string path)
		{
			// The parameterless constructor passes an empty path, and with an empty Path the scale
			// and name setters change only the fields and never touch the project store.
			Path = path;

			_engProjectService = CwPlatform.ResolveNotNull<IEngProjectService>();
		}

		/// <summary>
		/// Путь к документу (атрибут <see cref="IObjectItem"/>)
		/// </summary>
		public string Path { get; private set; }

		/// <summary>
		/// Создание нового документа (атрибут <see cref="IObjectItem"/>)
		/// </summary>
		/// <returns>ИСТИНА, если документ успешно создан</returns>
		public virtual bool CreateNew()
		{
			return true;
		}

		/// <summary>
		/// Открытие документа (атрибут <see cref="IObjectItem"/>)
		/// </summary>
		/// <param name="path">Путь к открываемому документу</param>
		public void Open(string path)
		{
			Path = path;
		}

		/// <summary>
		/// Сохранение документа (атрибут <see cref="IObjectItem"/>)
		/// </summary>
		public void Save()
		{
		}

		/// <summary>
		/// Сохранение документа с новым именем (атрибут <see cref="IObjectItem"/>)
		/// </summary>
		public void SaveAs(string path)
		{
			if (path != Path)
			{
				// When the path changes, the paper record under the old path is removed before
				// Path moves on; saving under the same path keeps the record.
				_engProjectService.RemPaper(Path);
				Path = path;
			}
			Save();
		}

		/// <summary>
		/// Событие изменения документа.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Активация документа
		/// </summary>
		public virtual void Activate()
		{
			// A drawing that cannot be shown is only logged, so the caller's activation is not
			// interrupted.
			try
			{
				CadWindowHelper.ShowPaper(_engProjectService, Path);				
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex, "Document " + Path + " could not be opened.");
			}					
		}

		/// <summary>
		/// Строковое представление документа
		/// </summary>
		/// <returns>Пустая строка</returns>
		public override string ToString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Сгенерить сообщение об изменении объекта.
		/// </summary>
		protected void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Имя бумаги в ОКС
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.ИмяЛиста, 
			Description = PlatformLocalizationDictionary.ИмяЛиста,
			Category = CaeProjectLocalizationDictionary.СвойстваПлана)]
		[PropertyOrder(101)]
		public string PaperName
		{
			get
			{
				// While no name is stored, the tree document's text is read and cached in the
				// field; an empty text is retried on the next read.
				if (string.IsNullOrEmpty(_paperName))
				{
					if (Document != null)
						_paperName = Document.Text;
				}
				return _paperName;
			}
			set 
			{
				// Null or empty names are ignored, so this property cannot clear the name.
				if (string.IsNullOrEmpty(value))
					return;

				_paperName = value;

				if (Document != null)
					Document.Text = _paperName;

				// Сохранение информации о бумаге
				PaperData paperData = default;
				if (Path != string.Empty)
				{

					// The lock covers the whole read-modify-write of the paper record, and the
					// finally releases it even when reading or writing throws. Only the name is
					// replaced; the other stored fields are written back as read.
					try
					{
						_engProjectService.LockProjectDocs();
						if (_engProjectService.GetPaperData(Path, out paperData) == ErrCode.BaseOkay)	// Success
						{
							paperData.PaperName = _paperName;						

							_engProjectService.SetPaperData(Path, paperData);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ОшибкаПолученияДанныхИзДокумента.GetLocalizedString(), Path));
						}
					}
					catch (Exception ex)
					{
						ExceptionLogger.Log(ex);
					}
					finally
					{
						_engProjectService.UnlockProjectDocs();
					}
					
				}
			}

		}

		/// <summary>
		/// Масштаб бумаги
		/// </summary>
		[PropertyOrder(102)]
		[Property(Text = CaeProjectLocalizationDictionary.МасштабДокумента1_,
			Description = CaeProjectLocalizationDictionary.МасштабДокумента1К___,
			Category = CaeProjectLocalizationDictionary.СвойстваПлана)]
		public double PaperScale
		{ 
			get { return _paperScale; }
			set
			{
				// There is no range check here, so any value, zero included, is stored and
				// written.
				_paperScale = value;

				// Сохранение информации о бумаге
				PaperData paperData = default;
				if (Path != string.Empty)
				{
					try
					{
						// Same locked read-modify-write as PaperName, changing only PaperScale.
						_engProjectService.LockProjectDocs();
						if (_engProjectService.GetPaperData(Path, out paperData) == ErrCode.BaseOkay)	// Success
						{
							paperData.PaperScale = _paperScale;
							
							_engProjectService.SetPaperData(Path, paperData);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ОшибкаПолученияДанныхИзДокумента.GetLocalizedString(), Path));
						}
					}
					catch (Exception ex)
					{
						ExceptionLogger.Log(ex);
					}
					finally
					{
						_engProjectService.UnlockProjectDocs();
					}
					
				}	
			}
		}

		/// <summary>
		/// Масштаб модели
		/// </summary>
		[PropertyOrder(103)]
		[Property(Text = CaeProjectLocalizationDictionary.МасштабМодели1_,
			Description = CaeProjectLocalizationDictionary.КоличествоМиллиметровВОднойЕдиницеЧертежа,
			Category = CaeProjectLocalizationDictionary.СвойстваПлана)]
		public double AcadScale
		{
			get { return _acadScale; }
			set 
			{
				// Сохранение информации о бумаге
				PaperData paperData = default;
				// Zero or negative values are dropped silently; the field keeps its previous value
				// and nothing is written.
				if (value <= 0)
					return;

				_acadScale = value;

				if (Path != string.Empty)
				{
					try
					{
						_engProjectService.LockProjectDocs();
						if (_engProjectService.GetPaperData(Path, out paperData) == ErrCode.BaseOkay)	// Success
						{
							paperData.AcadUnit = _acadScale;

							_engProjectService.SetPaperData(Path, paperData);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ОшибкаПолученияДанныхИзДокумента.GetLocalizedString(), Path));
						}
					}
					catch (Exception ex)
					{
						ExceptionLogger.Log(ex);
					}
					finally
					{
						_engProjectService.UnlockProjectDocs();
					}
					
				}
			}
		}

		/// <summary>
		/// Id чертежа.
		/// </summary>
		public string DwgPaperId
		{
			get
			{
				// -1 is shown as the damaged-file message instead of an id.
				if (_engProjectService.GetPaperId(Path) == -1)
				{
					return string.Format(CaeProjectLocalizationDictionary.ФайлПоврежден.GetLocalizedString(), "");
				}
				
				return _engProjectService.GetPaperId(Path).ToString();
			}
		}

		/// <summary>
		/// Загрузка информации о бумаге
		/// </summary>
		public void LoadPaperData()
		{
			// Успешное получение данных
			PaperData paperData = default;
			// Fields are assigned directly, bypassing the setters, so nothing is written back and
			// the positive check on AcadScale does not apply.
			if (_engProjectService.GetPaperData(Path, out paperData) == ErrCode.BaseOkay)
			{
				_acadScale = paperData.AcadUnit;				
				_paperScale = paperData.PaperScale;
				_paperName = paperData.PaperName;

				// The tree text is replaced only when the stored name is non-empty.
				if (!string.IsNullOrEmpty(_paperName))
				{
					if (Document != null)
						Document.Text = _paperName;
				}
			}
			else
			{				
				// Ошибка получения данных								
				System.Windows.Forms.MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ОшибкаЗагрузкиДокумента.GetLocalizedString(), Path), CaeProjectLocalizationDictionary.ОшибкаГенерацииДокумента.GetLocalizedString(),
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
			}
		}

		/// <summary>
		/// Сохранить информацию о бумаге
		/// </summary>
		public void SavePaperData()
		{
			// All three fields are written in one read-modify-write; the other fields of the
			// stored record are kept.
			PaperData paperData = default;
			// Успешное получение данных
			if (_engProjectService.GetPaperData(Path, out paperData) == ErrCode.BaseOkay)
			{
				paperData.AcadUnit = _acadScale;				
				paperData.PaperScale = _paperScale;
				paperData.PaperName = _paperName;

				_engProjectService.SetPaperData(Path, paperData);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ОшибкаЗагрузкиДокумента.GetLocalizedString(), Path));	// Ошибка получения данных
			}
		}

		#region IDwgDocument Members

		/// <summary>
		/// Свойство, указывающее на путь к dwg-файлу
		/// </summary>
		public string DwgPath
		{
			get { return Path; }
		}

		/// <summary>
		/// Свойство, указывающее, открыт ли файл
		/// </summary>
		public bool IsOpened
		{
			get { return false; }
		}

		/// <summary>
		/// Документ, к которому относится объект
		/// </summary>
		public IDocument Document { get; set; }

		/// <summary>
		/// Устанавливает документ для объекта.
		/// </summary>
		/// <param name="document">Документ</param>
		public void SetDocument(IDocument document)
		{
			Document = document;
		}

		#endregion

        /// <summary>
        /// Признак изменения документа
        /// </summary>
        public bool IsDirty
		{
			// Always true, so the document is always treated as changed.
			get { return true; }
		}
	}
}
