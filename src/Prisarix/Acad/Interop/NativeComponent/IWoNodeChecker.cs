using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>
    /// Интерфейс управления автоматической обработкой объектов после завершения модификации.
    /// </summary>
    [NativeComponent]
    public interface IWoNodeChecker : IWlAppModuleComponent {
        /// <summary>
        /// Проверить созданные/измененные объекты на корректное присоединение.
        /// </summary>
        /// <param name="uniteConnectors">Склеивать ли участки соединителей.</param>
        ErrCode CheckNodes(bool uniteConnectors);

        /// <summary>
        /// Проверить указанный набор объектов на корректное присоединение согласно связям, установленным компонентом *LinkCreator.
        /// </summary>
        ErrCode CheckNodes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray"), Ref]GlobalId[] ids);

        /// <summary>
        /// Добавить объект в список удаленных объектов, для которых проверяются связи.
        /// </summary>
        ErrCode AddNodeForCheck(ObjectId nodeId);

        /// <summary>
        /// Добавить копию объекта в список удаленных объектов, для которых проверяются связи.
        /// </summary>
        ErrCode AddNodeCloneForCheck(ObjectId nodeId);

        /// <summary>
        /// Установить режим отработки автоматической проверки связей.
        /// <para>Auto - включен режим автоматической проверки.</para>
        /// <para>Manual - автоматическая проверка не осуществляется.</para>
        /// </summary>
        ErrCode EnableNodeChecking(bool checkMode);
    }
}
