using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>Компонент для модификации соединителя - разрыв/слияние сегментов.</summary>
    [NativeComponent]
    public interface IWoConnectorSplitter : IWlAppModuleComponent {
        /// <summary>
        /// Splits oldConn at breakPoint on segment segId and returns the two resulting parts
        /// through fPart and sPart; breakPoint is passed by reference.
        /// </summary>
        ErrCode BreakConnector(out ObjectId fPart, out ObjectId sPart, ObjectId oldConn, int segId, [Ref]Point3d breakPoint);

        /// <summary>Разбиение соединителя на разделенные сегменты трактом</summary>
        ErrCode ExplodeConnectorToFragments([Ref]GlobalId connId, bool isLinkFragments);

        /// <summary>Разбиение соединителя на разделенные сегменты трактом</summary>
        ErrCode ExplodeConnectorToFragments([Ref]ObjectId connId, bool isLinkFragments);

        /// <summary>Соединение соединителей  без привязки к узлам</summary>
        ErrCode UniteConnectors(out ObjectId res, ObjectId fPart, ObjectId sPart, int fCpInd, int sCpInd);

        /// <summary>Производит привязку соединителей в месте присоединения соединителя-стрелки и объекта</summary>
        ErrCode MakeElementSplitConnectionUgoShift(ObjectId arrowId, ObjectId targedId, int segIndex);

        /// <summary>Является ли объект схемы connId трактом с точки зрения wo-принципов</summary>
        bool IsConnectorTrunk(ObjectId id);

        /// <summary>Является ли объект схемы connId одиночным сегментом с точки зрения wo-принципов</summary>
        bool IsConnectorSingleSegment(ObjectId id);

        /// <summary>
        /// Добавить узелок (вершину излома) в месте расположения курсора.
        /// Если узелок уже существует рядом с курсором, то сдвинуть его так, чтобы он оказался под курсором
        /// </summary>
        ErrCode InsertVertex(GlobalId connId);
        /// <summary>
        /// Removes a vertex from connector connId, the counterpart of InsertVertex.
        /// </summary>
        ErrCode RemoveVertex(GlobalId connId);
        /// <summary>
        /// Breaks connector connId at a vertex; unlike BreakConnector it takes a GlobalId and
        /// returns no parts.
        /// </summary>
        ErrCode BreakVertex(GlobalId connId);
    }
}
