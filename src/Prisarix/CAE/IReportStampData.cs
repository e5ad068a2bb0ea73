using Prisarix.CAE.Project;

namespace Prisarix.CAE
{
    /// <summary>
    /// Title-block data source; callers set the document and project before reading the stamp
    /// properties.
    /// </summary>
    public interface IReportStampData
    {
        /// <summary>
        /// Supplies document-level fields such as label, number, title, page and sheet.
        /// </summary>
        void SetDocument(IStampDocument document);

        /// <summary>
        /// Supplies project-level fields such as customer, address, stage and organization.
        /// </summary>
        void SetProject(ICaeProject project);

        /// <summary>
        /// Базовый шифр - до заказчика и базовое описание
        /// </summary>
        string StampBasicMark { get;}

        /// <summary>
        /// Сетевой номер договора
        /// </summary>
        string StampAgreementCode { get; }

        /// <summary>
        /// Наименование заказчика
        /// </summary>
        string StampCustomerName { get; }

        /// <summary>
        /// Полный почтовый адрес модернизируемого здания
        /// </summary>
        string StampBuildingAddress { get; }

        /// <summary>
        /// Заказчик
        /// </summary>
        string StampCustomer { get; set; }

        /// <summary>
        /// Объект использования
        /// </summary>
        string StampObjectUsing { get; }

        /// <summary>
        /// Объект начала
        /// </summary>
        string StampObjectZero { get; }

        /// <summary>
        /// Адрес дислокации заказчика
        /// </summary>
        string StampCustomerAddress { get; }

        /// <summary>
        /// Объект строительсва 
        /// </summary>
        string StampProjectName { get; }

        /// <summary>
        /// Стадия проектирования (РД/ТД/П/ТП/Р/ПД)
        /// </summary>
        string StampProjectStage { get; set; }

        /// <summary>
        /// Номер раздела
        /// </summary>
        string StampProjectCode { get; set; }

        /// <summary>
        /// Организация-исполнитель (Проектировщик)
        /// </summary>
        string StampOrganizationName { get;  }
        /// <summary>
        /// Code of the executing organization; settable so it can be overridden per document.
        /// </summary>
        string StampOrganizationCode { get; set; }

        /// <summary>
        /// Шифр раздела
        /// </summary>
        string StampDocumentCode { get; set; }

        #region Эл.почта
        /// <summary>
        /// The following members return the stamp names for each signing role.
        /// </summary>
        string StampExDeveloper { get; }
        string StampExCheck { get; }
        string StampExManager { get; }
        string StampExDepManager { get; }
        string StampExNControl { get; }
        string StampExConfirm { get; }
        /// <summary>
        /// Chief project engineer on the stamp.
        /// </summary>
        string StampGIP { get; }
        #endregion

        /// <summary>
        /// Approval block: each position pairs with the name of the same index.
        /// </summary>
        string StampAgreementPosition1 { get; }
        string StampAgreementName1 { get; }
        string StampAgreementPosition2 { get; }
        string StampAgreementName2 { get; }



        /// <summary>
        /// These mirror the members of IStampDocument of the same names.
        /// </summary>
        string DocumentLabel { get; }
        string DocumentNumber { get; }
        string DocumentTitle { get; }
        string PageNumber { get; }
        string SheetNumber { get; }
        string DocumentCode { get; }

    }
}
