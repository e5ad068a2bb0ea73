/*
 * Holds the stamp settings of a CAE project and turns them into placeholder values for report
 * stamps. GetData stores the requested report type and fills a dictionary keyed by stamp
 * placeholders. People, project name, stage and organization come from the open CaeProject when
 * there is one, and from this object's own properties otherwise. The name, title and designation
 * for each report type are chosen by virtual methods that subclasses can override. DocTitle and
 * DocNumber read the type stored by the latest GetData call, while NumberPrp expands the Number
 * mask on every read.
 */
using System;
using System.Collections.Generic;

using Prisarix;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Project;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Utils;

using CaeProjectLD = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;

namespace Prisarix.CAE.StampInfo
{
	/// <summary>
	/// Штамп проекта САЕ
	/// </summary>
	public class CaeStampInfo
	{
		/// <summary>
		/// Тип отчета
		/// </summary>
		public enum CaeReportType
		{
			/// <summary>
			/// Спецификация
			/// </summary>
			SPECIFICATION = 0,

			/// <summary>
			/// Ведомость эскизных проектов
			/// </summary>
			SKETCH_REGISTER = 1,

			/// <summary>
			/// Ведомости документов
			/// </summary>
			DOCUMENT_REGISTER = 2
		}

		/// <summary>
		/// Создает кортеж, описывающий поле таблицы [Имя поля в таблице - Значение поля в таблице]
		/// </summary>
		/// <param name="fieldName">Имя поля в таблице</param>
		/// <param name="fieldValue">Значение поля в таблице</param>
		/// <returns>Кортеж с полем в таблице и его значением</returns>
		protected KeyValuePair<string, string> GetPair(string fieldName, string fieldValue)
		{
			// Plain factory for a field pair; GetData fills its dictionary with Add directly and
			// does not use it.
			return new KeyValuePair<string, string>(fieldName, fieldValue);
		}

		/// <summary>
        /// Тип документации, для которого запрашиваются данные для штампа
        /// </summary>
        protected object _reportType = null;
        
        /// <summary>
        /// Получение данных для штампа по статически отображаемым данным
        /// </summary>
        /// <param name="reportType">Тип документации, для которого запрашиваются данные для штампа</param>
        /// <returns></returns>
		public virtual IDictionary<string, string> GetData(object reportType)
		{
            // Stored in the field so that DocTitle and DocNumber, which take no argument, resolve
            // for the same report type afterwards; before the first call the field is null and
            // both return an empty string.
            _reportType = reportType;

			// Each key is added at most once per branch, which matters because Dictionary.Add
			// throws on a repeated key.
			var data = new Dictionary<string, string>();
			
			// The as cast yields null both when no project is open and when the current project
			// object is of another type; either case takes the fallback branch.
			CaeProject curProject = Prisarix.CwPlatform
				.ResolveNotNull<ICaeApplication>()
				.CurProject?.Object as CaeProject;

			if (curProject == null)
			{
				// Without an open project every value comes from this object's own properties.
				data.Add("DEVELOPER", DeveloperPerson);
				data.Add("CHECK", CheckerPerson);
				data.Add("CONFIRM", AcceptPerson);
				data.Add("NCONTROL", Ncontrol);
				data.Add("PROJECT_NAME", ProjectName);
				data.Add("PS", ProjectStage);
				data.Add("EXECUTOR_NAME", ExecutorName);

				// DOCUMENT_TITLE takes the per-report name (SpecDocName and its siblings), not the
				// title that DocTitle returns.
				data.Add("DOCUMENT_TITLE", GetDocName(_reportType));
				// DOCUMENT_NUMBER uses the expanded Number mask, not the per-report designation
				// that DocNumber returns.
				data.Add("DOCUMENT_NUMBER", NumberPrp);
				// Page and sheet are fixed at 1 in both branches.
				data.Add("DOCUMENT_PAGE", "1");
				data.Add("DOCUMENT_SHEET", "1");
			}
			else
			{
				data.Add("DEVELOPER", curProject.StampExDeveloper);
				data.Add("CHECK", curProject.StampExCheck);
				data.Add("CONFIRM", curProject.StampExConfirm);
				data.Add("NCONTROL", curProject.StampExNControl);
				data.Add("PROJECT_NAME", curProject.StampProjectName);
				data.Add("PS", curProject.StampProjectStage);
				// PC is added only when a project is open and repeats the project stage; the
				// fallback dictionary has no PC key.
				data.Add("PC", curProject.StampProjectStage);
				data.Add("EXECUTOR_NAME", curProject.StampOrganizationName);

				// Title and number still come from this object in the project branch; only people,
				// project name, stage and organization are taken from the project.
				data.Add("DOCUMENT_TITLE", GetDocName(_reportType));
				data.Add("DOCUMENT_NUMBER", NumberPrp);
				data.Add("DOCUMENT_PAGE", "1");
				data.Add("DOCUMENT_SHEET", "1");
			}

			// The dictionary is new on each call, so callers can keep or change it without
			// affecting this object.
			return data;
		}

		/// <summary>
		/// Наименование документа
		/// </summary>
		[Markable(PlatformLocalizationDictionary.НаименованиеДокумента)]
		public string DocTitle => GetDocTitle(_reportType);

		/// <summary>
		/// Номер документа
		/// </summary>
		[Markable(PlatformLocalizationDictionary.ОбозначениеДокумента)]
		public string DocNumber => GetDocNumber(_reportType);

		/// <summary>
		/// Наименование документа
		/// </summary>
        protected virtual string GetDocName(object reportType)
		{
		    // The local shadows the field of the same name; the argument, not the stored field,
		    // decides the result.
		    CaeReportType _reportType;

            // Anything other than a boxed CaeReportType, including null or a string such as
            // "SPECIFICATION", gives an empty name.
            if (reportType is CaeReportType)
            {
                _reportType = (CaeReportType)reportType;
            }
            else
            {
                return string.Empty;
            }

		    switch (_reportType)
			{
				case CaeReportType.SPECIFICATION:
					return SpecDocName;
				case CaeReportType.SKETCH_REGISTER:
					return SketchRegDocName;
				case CaeReportType.DOCUMENT_REGISTER:
					return DocsNameDocName;
			}

			// An undefined value such as (CaeReportType)5 matches no case and also yields an empty
			// string.
			return string.Empty;
		}

		/// <summary>
		/// Наименование документа
		/// </summary>
        protected virtual string GetDocTitle(object reportType)
		{
		    CaeReportType _reportType;

            // Same type check as GetDocName; DocTitle passes in the field stored by GetData.
            if (reportType is CaeReportType)
            {
                _reportType = (CaeReportType)reportType;
            }
            else
            {
                return string.Empty;
            }

		    switch (_reportType)
			{
				// Maps to the *DocTitle properties, which no placeholder key in GetData uses;
				// within this class they are read only through DocTitle.
				case CaeReportType.SPECIFICATION:
					return SpecDocTitle;
				case CaeReportType.SKETCH_REGISTER:
					return SketchRegDocTitle;
				case CaeReportType.DOCUMENT_REGISTER:
					return DocsNameDocTitle;
			}

			// Unmapped enum values give an empty title, as in GetDocName.
			return string.Empty;
		}

		/// <summary>
		/// Номер документа
		/// </summary>
		protected virtual string GetDocNumber(object reportType)
		{
		    CaeReportType _reportType;

            // Non-enum input, including the null held before GetData runs, returns an empty
            // designation.
            if (reportType is CaeReportType)
            {
                _reportType = (CaeReportType)reportType;
            }
            else
            {
                return string.Empty;
            }

		    switch (_reportType)
			{
				// These per-report designations are returned as they are, unlike NumberPrp, which
				// expands the shared Number mask.
				case CaeReportType.SPECIFICATION:
					return SpecNumber;
				case CaeReportType.SKETCH_REGISTER:
					return SketchRegNumber;
				case CaeReportType.DOCUMENT_REGISTER:
					return DocsNameNumber;
			}

			return string.Empty;
		}

		/// <summary>
		/// Название проекта
		/// </summary>
		[ColumnInfo(Name = nameof(ProjectName))]
		[PropertyOrder(101)]
		[Property(Text = CaeProjectLD.НаименованиеПроекта, Category = CaeProjectLD.СвойстваПроекта, Description = "[PROJECT_NAME]")]
		public string ProjectName { get; set; }

		/// <summary>
		/// Название предприятия
		/// </summary>
		[ColumnInfo(Name = nameof(CustomerName))]
		[PropertyOrder(102)]
		[Property(Text = CaeProjectLD.НаименованиеПредприятия, Category = CaeProjectLD.СвойстваПроекта, Description = CaeProjectLD._CUSTOMER_NAME_НаименованиеПредприятия_Жилищно_гражданскогоКомплексаИлиДругогоОбъектаСтроительства_ВСоставКоторогоВходитЗдание_сооружение__ИлиНаименованиеМикрорайона)]
		public string CustomerName { get; set; }

		/// <summary>
		/// Адрес предприятия
		/// </summary>
		[ColumnInfo(Name = nameof(CustomerAddress))]
		[PropertyOrder(103)]
		[Property(Text = CaeProjectLD.АдресОрганизацииЗаказчика, Category = CaeProjectLD.СвойстваПроекта, Description = "[CUSTOMER_ADDRESS]")]
		public string CustomerAddress { get; set; }

		/// <summary>
		/// Исполнитель
		/// </summary>
		[ColumnInfo(Name = nameof(ExecutorName))]
		[PropertyOrder(104)]
		[Property(Text = CaeProjectLD.ОрганизацияИсполнительПроекта, Category = CaeProjectLD.СвойстваПроекта, Description = "[EXECUTOR_NAME]")]
		public string ExecutorName { get; set; }

		/// <summary>
		/// Стадия проекта
		/// </summary>
		[ColumnInfo(Name = nameof(ProjectStage))]
		[PropertyOrder(105)]
		[Property(Text = CaeProjectLD.СтадияПроекта, Category = CaeProjectLD.СвойстваПроекта, Description = "[PS]")]
		public string ProjectStage { get; set; }

		/// <summary>
		/// Норм. контроль
		/// </summary>
		[ColumnInfo(Name = nameof(Ncontrol))]
		[PropertyOrder(304)]
		[Property(Text = PlatformLocalizationDictionary.НормативныйКонтроль, Category = PlatformLocalizationDictionary.ОсновныеАтрибуты, Description = "[NCONTROL]")]
		public string Ncontrol { get; set; }

		/// <summary>
		/// Номер
		/// </summary>
		[PropertyOrder(200)]
		[Property(Text = PlatformLocalizationDictionary.НомерДокумента, Category = PlatformLocalizationDictionary.ДополнительныеАтрибуты, ReadOnly = true, Description = "[DOCUMENT_NUMBER]")]
		public string NumberPrp
		{
			// Computed on each read with a fresh MarkableInfo, so edits to Number or to other
			// properties show up at once; nothing is cached.
			get
			{
				// MarkType is the runtime type, so a subclass passes its own type rather than
				// CaeStampInfo.
				MarkableInfo info = new MarkableInfo
				{
					MarkType = GetType(),
					Mask = Number
				};

                info.LoadFields();
                info.ParseMask();

                // The mask is filled in from this instance, so its values supply the text, not the
                // open project's; GetData uses this result in both branches.
                return CaeMarkableService.MakeText(this, info);
			}
		}

		/// <summary>
		/// Наименование документа (спец.)
		/// </summary>
		[ColumnInfo(Name = nameof(SpecDocName))]
		[PropertyOrder(113)]
		[Property(Text = PlatformLocalizationDictionary.НаименованиеДокументаВШтампе, Category = PlatformLocalizationDictionary.Спецификация, Description = "[DOCUMENT_TITLE]")]
		public string SpecDocName { get; set; }

		/// <summary>
		/// Наименование документа (спец.)
		/// </summary>
		[ColumnInfo(Name = nameof(SpecDocTitle))]
		[PropertyOrder(114)]
		[Property(Text = PlatformLocalizationDictionary.ЗаголовокДокумента, Category = PlatformLocalizationDictionary.Спецификация)]
		public string SpecDocTitle { get; set; }

		/// <summary>
		/// Обозначение документа (спец.)
		/// </summary>
		[ColumnInfo(Name = nameof(SpecNumber))]
		[PropertyOrder(115)]
		[Property(Text = PlatformLocalizationDictionary.ОбозначениеДокумента, Category = PlatformLocalizationDictionary.Спецификация)]
		public string SpecNumber { get; set; }

		/// <summary>
		/// Наименование документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(SketchRegDocName))]
		[PropertyOrder(113)]
		[Property(Text = PlatformLocalizationDictionary.НаименованиеДокументаВШтампе, Category = PlatformLocalizationDictionary.ВедомостьЭскизныхПроектов, Description = "[DOCUMENT_TITLE]")]
		public string SketchRegDocName { get; set; }

		/// <summary>
		/// Наименование документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(SketchRegDocTitle))]
		[PropertyOrder(114)]
		[Property(Text = PlatformLocalizationDictionary.ЗаголовокДокумента, Category = PlatformLocalizationDictionary.ВедомостьЭскизныхПроектов)]
		public string SketchRegDocTitle { get; set; }

		/// <summary>
		/// Обозначение документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(SketchRegNumber))]
		[PropertyOrder(115)]
		[Property(Text = PlatformLocalizationDictionary.ОбозначениеДокумента, Category = PlatformLocalizationDictionary.ВедомостьЭскизныхПроектов)]
		public string SketchRegNumber { get; set; }

		/// <summary>
		/// Наименование документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(DocsNameDocName))]
		[PropertyOrder(113)]
		[Property(Text = PlatformLocalizationDictionary.НаименованиеДокументаВШтампе, Category = PlatformLocalizationDictionary.ВедомостьДокументов, Description = "[DOCUMENT_TITLE]")]
		public string DocsNameDocName { get; set; }

		/// <summary>
		/// Наименование документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(DocsNameDocTitle))]
		[PropertyOrder(114)]
		[Property(Text = PlatformLocalizationDictionary.ЗаголовокДокумента, Category = PlatformLocalizationDictionary.ВедомостьДокументов)]
		public string DocsNameDocTitle { get; set; }

		/// <summary>
		/// Обозначение документа (ведом.)
		/// </summary>
		[ColumnInfo(Name = nameof(DocsNameNumber))]
		[PropertyOrder(115)]
		[Property(Text = PlatformLocalizationDictionary.ОбозначениеДокумента, Category = PlatformLocalizationDictionary.ВедомостьДокументов)]
		public string DocsNameNumber { get; set; }

		/// <summary>
		/// Разработал (фамилия)
		/// </summary>
		[ColumnInfo(Name = nameof(DeveloperPerson))]
		[PropertyOrder(301)]
		[Property(Text = PlatformLocalizationDictionary.Разработал, Category = PlatformLocalizationDictionary.ОсновныеАтрибуты, Description = "[DEVELOPER]")]
		public string DeveloperPerson { get; set; } = string.Empty;

		/// <summary>
		/// Проверил (фамилия)
		/// </summary>
		[ColumnInfo(Name = nameof(CheckerPerson))]
		[PropertyOrder(302)]
		[Property(Text = PlatformLocalizationDictionary.Проверил, Category = PlatformLocalizationDictionary.ОсновныеАтрибуты, Description = "[CHECK]")]
		public string CheckerPerson { get; set; } = string.Empty;

		/// <summary>
		/// Утвердил (фамилия)
		/// </summary>
		[ColumnInfo(Name = nameof(AcceptPerson))]
		[PropertyOrder(303)]
		[Property(Text = PlatformLocalizationDictionary.Утвердил, Category = PlatformLocalizationDictionary.ОсновныеАтрибуты, Description = "[CONFIRM]")]
		public string AcceptPerson { get; set; } = string.Empty;

		/// <summary>
		/// Обозначение документа
		/// </summary>
		[ColumnInfo(Name = nameof(Number))]
		[PropertyOrder(199)]
		[Property(Text = PlatformLocalizationDictionary.НаименованиеДокумента, Category = PlatformLocalizationDictionary.ДополнительныеАтрибуты, EditorType = typeof(CaeNumberEditor))]
		public string Number { get; set; } = CaeProjectLD._КодОрганизацииРазработчика___КодКлассификационнойХарактеристикиИзделия___ПорядковыйНомерПроекта___НомерРедакцииПроекта___СтадияПроектаВНомере___НомерТома___ОбозначениеДокумента_.GetLocalizedString();
	}
}
