/*
 * Collects the values shown in a report stamp. SetProject copies the project's stamp fields into
 * this object as they are at that moment. SetDocument links the report document, whose label,
 * number, title, page and sheet are then read on each access. Without a linked document those
 * document values are empty strings, and page and sheet read as "1" when the document's value is
 * empty. DocumentCode expands the StampDocumentCode mask against this object through MarkableInfo
 * and CaeMarkableService, and several properties carry Markable attributes with localized names.
 */
using Microsoft.Extensions.Logging;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    /// <summary>
    /// Аргументы для создаваемого по шаблону отчёта
    /// </summary>
    public class ReportStampData : IReportStampData
    {
        /// <summary>
        /// Read on every access by the document-derived properties, so later edits to the
        /// document's config show through without calling SetDocument again.
        /// </summary>
        private IStampDocument _document;

        /// <summary>
        /// Passing null unlinks the document, and the document-derived properties then return empty
        /// strings.
        /// </summary>
        public  void SetDocument(IStampDocument document)
        {
            _document = document;
        }
        /// <summary>
        /// Virtual, so a derived stamp type can copy further fields. A null project throws before
        /// anything is copied. The values are taken once at this call, so later project edits are
        /// seen only after calling it again.
        /// </summary>
        public virtual void SetProject(ICaeProject project)
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));
            
            StampCustomerName           = project.StampCustomerName;
            StampBuildingAddress        = project.StampBuildingAddress;
            StampCustomer               = project.StampCustomer;
            StampObjectUsing            = project.StampObjectUsing;
            StampObjectZero             = project.StampObjectZero;
            StampCustomerAddress        = project.StampCustomerAddress;
            StampProjectName            = project.StampProjectName;
            StampProjectStage           = project.StampProjectStage;
            StampProjectCode            = project.StampProjectCode;
            StampOrganizationName       = project.StampOrganizationName;
            StampOrganizationCode       = project.StampOrganizationCode;
            // The project's StampDocumentCode becomes the mask that DocumentCode expands, so it
            // must be copied before DocumentCode is read.
            StampDocumentCode           = project.StampDocumentCode;
            StampBasicMark              = project.StampBasicMark;                    
            StampAgreementCode          = project.StampAgreementCode;  
            StampExDeveloper            = project.StampExDeveloper;
            StampExCheck                = project.StampExCheck;
            StampExManager              = project.StampExManager;
            StampExDepManager           = project.StampExDepManager;
            StampExNControl             = project.StampExNControl;
            StampExConfirm              = project.StampExConfirm;
            StampGIP                    = project.StampGIP;
            StampAgreementName1 = project.StampAgreementName1;
            StampAgreementName2 = project.StampAgreementName2;
            StampAgreementPosition1 = project.StampAgreementPosition1;
            StampAgreementPosition2 = project.StampAgreementPosition2;
        }

        /// <summary>
        /// Основная надпись "Полный комплект"
        /// </summary>        
        [Prisarix.CAE.Model.Markable.Markable(CaeProjectLocalizationDictionary.МаркаОсновногоКомплекта)]
        public string StampBasicMark { get; private set; }

        /// <summary>
        /// Код договора
        /// </summary>
        [Prisarix.CAE.Model.Markable.Markable(CaeProjectLocalizationDictionary.НомерДоговора)]
        public string StampAgreementCode { get; private set;  }

        /// <summary>
        /// Заказчик
        /// </summary>
        public string StampCustomerName { get; private set;  }

        /// <summary>
        /// Адрес объекта
        /// </summary>
        public string StampBuildingAddress { get; private set; }

        /// <summary>
        /// Объект в целом
        /// </summary>
        public string StampCustomer { get; set;  }

        /// <summary>
        /// Объект в целом
        /// </summary>
        public string StampObjectUsing { get; private set;  }

        /// <summary>
        /// Очередь строительства
        /// </summary>
        public string StampObjectZero { get; private set; }

        /// <summary>
        /// Адрес Заказчика
        /// </summary>
        public string StampCustomerAddress { get; private set; }

        /// <summary>
        /// Название объекта
        /// </summary>
        public string StampProjectName { get; private set; }

        /// <summary>
        /// Стадия раздела проекта
        /// </summary>
        [Prisarix.CAE.Model.Markable.Markable(CaeProjectLocalizationDictionary.СтадияПроекта)]
        public string StampProjectStage { get; set; }

        /// <summary>
        /// Шифр раздела проекта
        /// </summary>
        [Prisarix.CAE.Model.Markable.Markable(CaeProjectLocalizationDictionary.РазделПроекта)]
        public string StampProjectCode { get; set; }

        /// <summary>
        /// Название организации
        /// </summary>
        public string StampOrganizationName { get; private set; }

        /// <summary>
        /// Шифр комплекта
        /// </summary>
        [Prisarix.CAE.Model.Markable.Markable(CaeProjectLocalizationDictionary.ШифрКомплектаДокументации)]
        public string StampOrganizationCode { get; set; }

        /// <summary>
        /// Маска:Обозначение (шифр) Документа
        /// </summary>
        public string StampDocumentCode { get; set; }

        /// <summary>
        /// Составил
        /// </summary>
        public string StampExDeveloper { get; private set; }

        /// <summary>
        /// Проверил
        /// </summary>
        public string StampExCheck { get; private set; }

        /// <summary>
        /// Гл.специалист
        /// </summary>
        public string StampExManager { get; private set; }

        /// <summary>
        /// Рук.отдела
        /// </summary>
        public string StampExDepManager { get; private set; }

        /// <summary>
        /// Гл.контроль
        /// </summary>
        public string StampExNControl { get; private set; }

        /// <summary>
        /// Утвердил
        /// </summary>
        public string StampExConfirm { get; private set; }

        /// <summary>
        /// ГИП
        /// </summary>
        public string StampGIP { get; private set; }

        /// <summary>
        /// Разработчик согласованной документации
        /// </summary>
        public string StampAgreementPosition1 { get; private set; }

        /// <summary>
        /// Разработчик согласованной документации ФИО 
        /// </summary>
        public string StampAgreementName1 { get; private set; }


        /// <summary>
        /// Должность лица представившего согласованную документацию
        /// </summary>
        public string StampAgreementPosition2 { get; private set; }

        /// <summary>
        /// ФИО лица представившего согласованную документацию 
        /// </summary>
        public string StampAgreementName2 { get; private set; }


        /// <summary>
        /// Наименование документа. Масштаб
        /// </summary>        
        public string DocumentLabel
        {
            get 
            {
                // Empty when no document is linked. Otherwise this is the document's current
                // label.
                if (null == _document)
                {
                    return string.Empty;
                }
                return _document.DocumentLabel;
            }
        }

        /// <summary>
        /// Позиция
        /// </summary>        
        [Prisarix.CAE.Model.Markable.Markable(Localization.PlatformLocalizationKeys.NumberLabelPage)]
        public string DocumentNumber
        {
            get 
            {
                // Empty when no document is linked, and otherwise passed through from the
                // document.
                if (null == _document)
                {
                    return string.Empty;
                }
                return _document.DocumentNumber;
            }
        }

        /// <summary>
        /// Обозначение
        /// </summary>        
        [Prisarix.CAE.Model.Markable.Markable(Localization.PlatformLocalizationKeys.DocumentTitle)]
        public string DocumentTitle 
        {
            get 
            {
                // Same rule as DocumentNumber: empty without a document, otherwise the document's
                // title.
                if (null == _document)
                {
                    return string.Empty;
                }
                return _document.DocumentTitle;
            }
        }
        
        /// <summary>
        /// Наименование изделия. (номер) Страницы
        /// </summary>
        public string PageNumber
        {
            get
            {
                // Without a document the page is empty.
                if (null == _document)
                {
                    return string.Empty;
                }
                // A null or empty page number from a linked document reads as "1", so a linked
                // stamp always shows a page. For example, an unset page gives "1" and "4" stays
                // "4".
                if (string.IsNullOrEmpty(_document.PageNumber))
                {
                    return "1";
                }
                return _document.PageNumber;               
            }
        }

        /// <summary>
        /// (номер) Листа
        /// </summary>
        public string SheetNumber
        {
            get 
            {
                // Same rule as PageNumber: empty without a document, "1" for an unset sheet, and
                // the document's value otherwise.
                if (null == _document)
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(_document.SheetNumber))
                {
                    return "1";
                }
                return _document.SheetNumber;             
            }
        }

        /// <summary>
        /// Маска: Обозначение (шифр) Документа
        /// </summary>                
        public string DocumentCode
        {
            get
            {
                // A new MarkableInfo is built on every read. Its mask is StampDocumentCode and its
                // type is this object's runtime type, so a derived stamp type is passed rather
                // than ReportStampData.
                var markableInfo = new Prisarix.CAE.Model.Markable.MarkableInfo
                {
                    MarkType = GetType(),
                    Mask = StampDocumentCode,
                };


                // The fields are loaded and the mask parsed before MakeText renders the code from
                // this instance's values, so a change to StampDocumentCode or to any copied field
                // is reflected on the next read.
                markableInfo.LoadFields();
                markableInfo.ParseMask ();

                return Prisarix.CAE.MarkService.CaeMarkableService.MakeText (this, markableInfo);
            }
        } 
    }
}
