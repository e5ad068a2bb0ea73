using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Cad;
using Prisarix.Common.Nets;
using Prisarix.Controls.UI;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Model.TableService;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using JetBrains.Annotations;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica;

/// <summary>
/// Потребитель, подключаемый к сети
/// </summary>
public interface IElConsumer
{
    #region Свойства

    /// <summary>
    /// Тип потребителя
    /// </summary>
    string ConsumerType
    {
        get;
    }

    /// <summary>
    /// Имя потребителя
    /// </summary>
    string ConsumerName
    {
        get;
    }

    /// <summary>
    /// Метка потребителя
    /// </summary>
    string ConsumerLabel
    {
        get;
    }

    /// <summary>
    /// ГХЛ источника потребителя
    /// </summary>
    GxlGroup ConsumerGxlGroup
    {
        get;
    }

    /// <summary>
    /// Возвращает строки с информацией о потребителе
    /// </summary>
    List<IConsumerData> GetConsumerData();

    #endregion
}

/// <summary>
/// Интерфейс шкафа ЩС или ЩО
/// </summary>
public interface IElBaseBoard : IAcadNode, ISaveObject, IComplexOwnerProvider, IAreaObject,
    IAcadMasterSlaveObject, IElBoardFilter
{
    /// <summary>
    /// Тип строительства
    /// </summary>
    BuildingTypeEnum BuildingType
    {
        get; set;
    }
}

/// <summary>
/// Таблица расчетов распределительного щита
/// </summary>
public interface IElGroupBoardTableViewService
{
    void ShowGroupBoardTable(ElBoard board);
}

/// <summary>
/// Интерфейс сервиса настроек элизы
/// </summary>
public interface IElSettingsProvider
{
    #region Свойства

    /// <summary>
    /// Это СП
    /// </summary>
    bool IsSp
    {
        get;
    }

    /// <summary>
    /// Это РТМ
    /// </summary>
    bool IsRtm
    {
        get;
    }

    /// <summary>
    /// Это ТЭП
    /// </summary>
    bool IsTep
    {
        get;
    }

    /// <summary>
    /// Индекс освещения аварийного режима в сложном щите
    /// </summary>
    int RepairLightIndex
    {
        // The four indices select sections of a complex board. Their values come from the
        // implementing settings provider.
        get;
    }

    /// <summary>
    /// Индекс освещения рабочего режима в сложном щите
    /// </summary>
    int LightIndex
    {
        get;
    }

    /// <summary>
    /// Индекс компенсации в сложном щите
    /// </summary>
    int CompensatorIndex
    {
        get;
    }

    /// <summary>
    /// Индекс силовой нагрузки в сложном щите
    /// </summary>
    int SocketIndex
    {
        get;
    }

    #endregion
}

/// <summary>
/// Выключатель нагрузки
/// </summary>
public interface IElStarter
{
    #region Свойства

    DbElStarter Db
    {
        get;
    }
    #endregion
}

/// <summary>
/// Интерфейс сервиса получения списка свойств для имени фидера
/// </summary>
public interface IInFiderNamePropertySelector
{
    #region Методы

    /// <summary>
    /// Выбирает свойство для имени фидера
    /// </summary>
    string SelectInFiderNamePrp();

    #endregion
}

/// <summary>
/// Интерфейс сервиса получения списка свойств для имени фидера
/// </summary>
public interface IOutFiderNamePropertySelector
{
    #region Методы

    /// <summary>
    /// Выбирает свойство для имени фидера
    /// </summary>
    string SelectOutFiderNamePrp();

    #endregion
}

/// <summary>
/// Интерфейс сервиса получения списка свойств для имени фидера
/// </summary>
public interface ISecondFiderNamePropertySelector
{
    #region Методы

    /// <summary>
    /// Выбирает свойство для имени фидера
    /// </summary>
    string SelectSecFiderNamePrp();

    #endregion
}

#region Определение типа фидера
/// <summary>
/// Flags for the device type of a standard feeder. They are read from drawing properties.
/// </summary>
internal interface IElStandartFiderWrapper
{
    bool IsSafeAutomatDwgProp
    {
        // Тип фидера - автомат защиты
        get;
    }

    bool IsSafeFuseDwgProp
    {
        // Тип фидера - предохранитель
        get;
    }

    bool IsKnifeSwitchDwgProp
    {
        // Тип фидера - рубильник
        get;
    }

    bool IsStarterDwgProp
    {
        // Тип фидера - выключатель нагрузки
        get;
    }

    bool IsUzoDwgProp
    {
        // Тип фидера - устройство защиты от утечки тока
        get;
    }

    bool IsFrequenceTransformerDwgProp
    {
        // Тип фидера - преобразователь частоты
        get;
    }
}
#endregion

#region Сервис нумерации ТЭ
public interface IElTeEquipmentNumeratorService
{
    #region Методы

    /// <summary>
    ///  Нумерация ЭУ
    ///  </summary>
    void MarkEquipment(IAcadNet net);

    #endregion
}
#endregion

#region Сервис ГХЛ

/// <summary>
/// The Find and Select methods return object, so callers have to cast the result to the group type
/// they expect.
/// </summary>
public interface IGxlSetter
{
    object FindGxlGroup(int id);
    object FindTeGroup(int id);
    object SelectGxlGroupDelegate(int gxId);
    /// <summary>
    /// Both parameters are optional. Calling with no arguments passes a null equipment and no
    /// loading category.
    /// </summary>
    object SelectTeDelegate(TechnicalEquip currentEquip = null, LoadingCategory? loadingCategory = null);
    bool ShowGx
    {
        get;
    }

    bool IsRtmCalculation
    {
        get;
    }

    bool IsSpCalculation
    {
        get;
    }

    bool IsTepCalculation
    {
        get;
    }
}
#endregion

/// <summary>
/// The settings used by a GXL group's calculation tables. UseCos and UseKc say which coefficients
/// are applied.
/// </summary>
public interface IGxlGroup
{
    #region Методы

    List<ICaeColumnInfoTable> GetTables();
    bool UseCos
    {
        get;
    }

    bool UseKc
    {
        get;
    }

    #endregion
}

/// <summary>
/// Сервис генерации ксс
/// </summary>
public interface IKccService
{
    #region Методы

    /// <summary>
    /// Генерация ккс для выбранного светильника
    /// </summary>
    /// <param name="elLighting"> Выбранный светильник </param>
    void GenerateKcc(DbElLighting elLighting);

    /// <summary>
    /// Генерация ккс для всех светильников
    /// </summary>
    void GenerateKcc();

    #endregion
}

/// <summary>
/// Сервис для трансформации реальных объетов элизы в схемные
/// </summary>
public interface ISchemaGenerator
{
    #region Методы

    /// <summary>
    /// Создание схемы на основе параметров нагрузки в ЩС и ЩО
    /// </summary>
    bool GenerateSchema(IShell shell);

    #endregion
}

/// <summary>
/// Светильник
/// </summary>
public interface IElLighting : IAreaObject, IMarkableObject, ISaveObject, INetObject
{
    #region Свойства

    /// <summary>
    /// Потребляемая мощность светильника
    /// </summary>
    double NominalPower
    {
        get;
    }

    #endregion
}

/// <summary>
/// Основной интерфейс блока СОЭ
/// </summary>
public interface IElLoadingEq : IAcadNode, ISaveObject, IComplexOwnerProvider, IAreaObject, IAcadMasterSlaveObject, IElConsumer
{
    #region Свойства

    /// <summary>
    /// Номер рубильника в шкафу РТМ
    /// Определяет принадлежность потребителя к своей группе в РТМ
    /// </summary>
    int RtmId
    {
        // Groups consumers by breaker number in an RTM board. Consumers with the same RtmId belong
        // to one RTM group.
        get;
        set;
    }

    #endregion

    #region Методы

    /// <summary>
    /// Оценивает фактическое количество полюсов элемента лс
    /// </summary>
    DbFider.PhaseCountEnum ActualPoleCount();

    #endregion

    #region Свойства
    /// <summary>
    /// This second Properties region declares the technical equipment as both readable and
    /// settable. IElSocket exposes only a getter for the same property.
    /// </summary>
    TechnicalEquip TechEquipPrp { get; set; }
    #endregion
}

/// <summary>
/// Розетка
/// </summary>
public interface IElSocket : IAcadNode, ISaveObject, IComplexOwnerProvider, IAreaObject, IAcadMasterSlaveObject, IElConsumer, IUserLoadingAssignment
{
    #region Свойства

    /// <summary>
    /// Список потребителей к которым подключено УЗО или автомат
    /// </summary>
    new LoadingAssignment LoadingAssignment
    {
        // The new keyword hides the member of the same name inherited through
        // IUserLoadingAssignment. Callers that go through that base interface reach the base
        // member instead.
        get;
    }

    bool IsTeConnected { get; }

    TechnicalEquip TechEquipPrp { get; }

    #endregion

    #region Методы

    /// <summary>
    /// Оценивает фактическое количество полюсов элемента лс
    /// </summary>
    DbFider.PhaseCountEnum ActualPoleCount();

    /// <summary>
    /// Возвращает присоединенные ЭО ко всем группам
    /// </summary>
    List<IElConsumer> GetAttachedConsumers();

    #endregion
}

/// <summary>
/// Выотавающий из IElSocket и IElLighting интерфейса забирает общие свойства
/// для получения доступа к ним при раздельном режиме работы без изменения 
/// триггерной и событийной частей
/// </summary>
public interface ILightingConsumerInfo
{
    #region Свойства

    /// <summary>
    /// Shared by socket and lighting, so the work mode can be read and set without depending on
    /// either concrete interface.
    /// </summary>
    ElLtWorkMode WorkMode
    {
        get; set;
    }

    #endregion
}

/// <summary>
/// 8. Получает данные о потребителе для формирования отчетных таблиц по двум фидерам
/// (введена 28.10.2010 в целом в систему, сделана в виде интерфейса только для того, что бы два фидера не были связывающим звеном между
/// группами в разных щитах.)
/// </summary>
public interface IAdditionalCableObject
{
    /// <summary>
    /// Возвращает Длина кабеля до потребителя во фдер, Длина шин в блоке (из свойств данного блока), Резерв длины кабеля во фдер
    /// </summary>
    double? AdditionalCableLength { get; }
}

/// <summary>
/// Определяет фазу подключения потребителя
/// </summary>
public interface IPhaseResolver
{
    /// <summary>
    /// Takes the concrete ElConsumer, not IElConsumer.
    /// </summary>
    ElPhaseEnum ResolvePhase(ElConsumer elConsumer);
}

#region Фидер

/// <summary>
/// Creates feeders from kit items under a parent drawing object.
/// </summary>
public interface IDbElFiderCraetor : ICwComponent
{
    #region Методы

    /// <summary>
    /// Вставка фидеров по его типу при мастерской поддержке
    /// </summary>
    void InsertFiders(IAcadObject parentObj, IEnumerable<DbElFiderKitItem> fiderList);

    /// <summary>
    /// Создание нового фидера
    /// </summary>
    void CreateNewFider(DbElFiderKitItem origFider, IAcadObject parentObj);

    /// <summary>
    /// Заполняет фидер начинк
    /// </summary>
    void CopyContent(ElFider destFider, DbElFiderKitItem origFider);

    #endregion
}


public interface IElFiderService
{
    #region Методы

    void ShowPwReport(ElFider fider, ElPowerCalculator.CalcMode calcMode);

    #endregion
}

#endregion

#region Заполнение

/// <summary>
/// Adds and copies the contents of a feeder.
/// </summary>
public interface IFiderFillingService
{
    #region Методы

    /// <summary>
    /// Добавляет заполнение фидера
    /// </summary>
    /// <param name="fillingType"> Тип заполнения </param>
    /// <param name="dbId"> Id элемента из базы </param>
    /// <param name="fider"> Фидер для заполнения </param>
    ElFiderGadget AddFiderFilling(Type fillingType, int dbId, ElFider fider, bool isPropPageOpened = true);

    /// <summary>
    /// для клонирования заполнения фидера
    /// </summary>
    void CreateFillingCopy(ElFider destFider, ElFider origFider);

    /// <summary>
    /// Добавляет заполнение фидера из базы
    /// </summary>
    void AddFiderFillingFromDb(ElFider fider);

    #endregion
}

#endregion
