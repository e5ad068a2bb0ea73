using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>
    /// Интерфейс обхода графа связности.
    /// </summary>
    [NativeComponent]
    public interface IWoHLGraphIterator: IWlAppModuleComponent {
        /// <summary>
        /// Сбросить состояние вершин графа
        /// </summary>
        ErrCode ResetNodes();

        /// <summary>
        /// Установить состояние "посещенной" для выбранной вершины
        /// </summary>
        ErrCode SetNode(GlobalId id);

        /// <summary>
        /// Проверить установлен ли выбранной вершине требуемый признак
        /// </summary>
        bool IsNodeSet(GlobalId id);

        /// <summary>
        /// Получить Id узла графа по связке: Id объекта схемы - против какой точки расположен узел
        /// </summary>
        ErrCode GetNode(out GlobalId nodeId, GlobalId woId, int cpInd);

        /// <summary>
        /// Получить список узлов привязки для требуемого соединителя
        /// </summary>
        ErrCode GetConnectionNodes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] nodeIds, GlobalId woId);

        /// <summary>
        /// Получить список узлов привязки для требуемого объекта схемы
        /// </summary>
        ErrCode GetNodes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] nodeIds, GlobalId woId);

        /// <summary>
        /// Получить список узлов привязки для требуемого объекта схемы
        /// </summary>
        ErrCode GetNodes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] nodeIds, [MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")]out int[] woCpIds, GlobalId woId);

        /// <summary>
        /// Получить сам объект схемы для требуемого узла
        /// </summary>
        ErrCode GetMainObjectNode(out GlobalId nodeId, GlobalId woId);

        /// <summary>
        /// Получить индекс точки объекта для требуемого узла
        /// </summary>
        int GetCpIndexByNode(GlobalId nodeId, GlobalId woId);

        /// <summary>
        /// Получить позицию на схеме для указанной вершины
        /// </summary>
        Point3d GetNodePosition(GlobalId nodeId);

        /// <summary>
        /// Получить список смежных с заданным узлов графа
        /// </summary>
        ErrCode GetNextNodes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGraphNextNodeArray", "DeleteGraphNextNodeArray")]out NextNodeData[] nodeIds, GlobalId thisNode);

        /// <summary>
        /// Получить список сегментов линии расположенных между текущим узлом и соседними с ним узлами
        /// </summary>
        ErrCode GetLineSegmentList([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGraphNextNodeArray", "DeleteGraphNextNodeArray")]out NextNodeData[] segList, GlobalId connId, bool useAttrLinks);

        /// <summary>
        /// Получить список объектов для заданной вершины 
        /// </summary>
        ErrCode GetNodeObjects([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] connObjs, [MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] elemObjs, GlobalId thisNode);

        /// <summary>
        /// Получить список атрибутов обозначений объектов для заданной вершины
        /// </summary>
        ErrCode GetNodeAttributes([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] attrObjs, GlobalId thisNode);

        /// <summary>
        /// Получить совокупность линий расположенных между двумя заданными вершинами графа
        /// </summary>
        ErrCode GetConnectionLines([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]out GlobalId[] connIds, GlobalId fNode, GlobalId sNode);

        /// <summary>
        /// Проверить текущее состояние связей между объектами WO wiseobject
        /// </summary>
        ErrCode CheckWoLinks();

        /// <summary>
        /// Изменить соотношение бумага/схема для объекта.
        /// </summary>
        /// <param name="paperId">На какой бумаге.</param>
        /// <param name="paperScale">Какое масштабное соотношение.</param>
        /// <param name="acadUnit">Масштаб для замены.</param>
        ErrCode ChangeWoScaleFactor(int paperId, double paperScale, double acadUnit);
    }
}
