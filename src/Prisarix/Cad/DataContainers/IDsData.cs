using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Cad.Impl.DataContainers;

using Prisarix.Acad;

namespace Prisarix.Cad.DataContainers
{
    /// <summary>
    /// Интерфейс класса для доступа к данным объекта
    /// </summary>
    public interface IDsData
    {
        /// <summary>
        /// Native pointer to these data, as passed to ICadDataFactory.ReleaseObject.
        /// </summary>
        IntPtr ToIntPtr { get; }
        /// <summary>
        /// Handle that keeps the managed object alive while native code refers to it; set only when
        /// created with gcHandle true.
        /// </summary>
        GCHandle GcHandle { get; }

        ICadCliObject CadObj { get; }

        /// <summary>
        /// Sets the data name and version; IsInitialized reports the result.
        /// </summary>
        bool InitDsData(string dataName, int versionId);

        /// <summary>
        /// Признак того, что данные инициализированы
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Имя данных
        /// </summary>
        string DataName { get; }
        /// <summary>
        /// Версия данных
        /// </summary>
        int VersionId { get; }
        /// <summary>
        /// Описание полей данных
        /// </summary>
        DsFields Fields { get; }
        /// <summary>
        /// Значения ассоциированных данных
        /// </summary>
        List<IDsValue> Values { get; }
        /// <summary>
        /// Коллкция дочерних ассоциированных данных
        /// </summary>
        IDsDataCollection DataCollection { get; }
        /// <summary>
        /// Коллекция сылок на данные других объектов
        /// </summary>
        List<DsFarReference> FarRefList { get; }

        /// <summary>
        /// Получения значения по имени поля
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        IDsValue GetValue(string name);
        /// <summary>
        /// Получение значения по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IDsValue GetValue(int index);

        /// <summary>
        /// Получения типизированного значения по индексу
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index"></param>
        /// <returns></returns>
        T GetValueT<T>(int index);
        /// <summary>
        /// Получения типизованого значения по строковому имени
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        T GetValueT<T>(string name);

        /// <summary>
        /// Установка типизованного значения по индексу
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index"></param>
        /// <param name="val"></param>
        void SetValueT<T>(int index, T val);
        /// <summary>
        /// Установка типизованного значения по имени
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="mame"></param>
        /// <param name="val"></param>
        void SetValueT<T>(string mame, T val);

        /// <summary>
        /// Возвращает массив с заполненой картой линков
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index"></param>
        /// <returns></returns>
        List<T> GetArrayValueT<T>(int index);

        /// <summary>
        /// Заполняет массив картой линков
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index"></param>
        /// <param name="val"></param>
        void SetArrayValue<T>(int index, IList<T> val);

        /// <summary>
        /// Persistent handle of the parent data.
        /// </summary>
        HandleId ParentId { get; set; }

        int UnicDataId { get; set; }

        /// <summary>
        /// Cleared by ReleaseModify; IsModified also checks child data.
        /// </summary>
        bool ModifyFlag { get; set; }

        // сбрасывает все метки модификации
        void ReleaseModify();
        /// <summary>
        /// Проверяет метки модификации 
        /// </summary>
        /// <returns></returns>
        bool IsModified();

        // метод может быть вызван моложет кому надо
        void Modify();

        // копирует данные из одной структуры данных в другую. Если isDeepClone true, то копируются все внутренные данные с новыми Id
        void CopyStruct(IDsData srcData, bool isDeepClone);

        /// <summary>
        /// Unlike CopyStruct, converts data from another structure into this one.
        /// </summary>
        void ConvertFrom(IDsData srcData);
        // возвращает список идов всех жестко привязанных объектов
        List<ObjectId> GetHardSubDataIds();

        // возвращает список внешних ссылок, содержащихся в даннных, к данным объектов внутри этого же объекта и к данным других объектов
        List<ReferenceId> GetReferenceIds(bool isRecursive);

        /// <summary>
        /// Maps a reference id to a far link, and GetRefObjectId maps back.
        /// </summary>
        GlobalId GetFarLink(GlobalId refId);
        
        GlobalId GetRefObjectId(GlobalId farId);
        
        /// <summary>
        /// Refreshes far links that already exist in FarRefList.
        /// </summary>
        void UpdateExistingFarLinks();
        void ConvertReferenceIds();

        /// <summary>
        /// Removes references to the listed object ids.
        /// </summary>
        void ClearObjectReferences(IReadOnlyList<ObjectId> translationIds);
    }
}
