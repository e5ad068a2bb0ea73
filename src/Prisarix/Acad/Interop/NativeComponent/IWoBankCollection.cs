using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>Интерфейс управления коллекцией объектов банка</summary>
    [NativeComponent]
    public interface IWoBankCollection : IWlAppModuleComponent {
        /// <summary>
        /// Включить в список отображаемых
        /// </summary>
        ErrCode AddPaperBank(int paperId);

        /// <summary>
        /// Исключить из списка отображаемых
        /// </summary>
        ErrCode RemPaperBank(int paperId);

        /// <summary>
        /// Сбросить содержимое коллекции банка
        /// </summary>
        ErrCode ResetBank();

        /// <summary>
        /// Загрузить подмножество активных листов из таблицы ACW_BANK_ACTIVE в список отображаемых
        /// </summary>
        ErrCode LoadBank();


        /// <summary>
        /// Загрузить content всех объектов WO на указанном paper в bank
        /// </summary>
        ErrCode LoadPaperBank(int paperId);

        /// <summary>
        /// Получить ObjectId всех объектов коллекции банка для depId
        /// </summary>
        ErrCode GetBankColl([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] objIds, int depId);

        /// <summary>
        /// Получить ObjectId всех объектов для depId на конкретном листе бумаги paperId
        /// </summary>
        ErrCode GetPaperColl([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] objIds, int depId, int paperId);

        /// <summary>
        /// Получить ObjectId всех объектов для depId на текущем листе бумаги
        /// </summary>
        ErrCode GetCurrentPaperObjects([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] objIds, int depId);

        /// <summary>
        /// Overload without depId, so objects on the current paper are returned without the
        /// department filter of the other overload.
        /// </summary>
        ErrCode GetCurrentPaperObjects([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] objIds);

        /// <summary>
        /// Получить ObjectId всех объектов коллекции банка
        /// </summary>
        ErrCode GetWoColl([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] objIds);

        /// <summary>
        /// Обеспечивает обращение к содержимому ассоциированных объектов WO
        /// </summary>
        ErrCode GetDictionaryObjects(ObjectId dictId, [MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] ids, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]out string[] names);
    }
}
