using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto
{
    /// <summary>
    /// структура описывающая обходной проход линии D 
    /// </summary>
    [NativeAPI]
    public struct NextNodeData
    {
        /// <summary>
        /// Ид ООП предыдущего узла D
        /// </summary>
        public GlobalId PrevNodeId;
        /// <summary>
        /// Ид ООП узла D
        /// </summary>
        public GlobalId NextNodeId;
        /// <summary>
        /// Ид ООП линии  D
        /// </summary>
        public GlobalId ConnObjId;
        /// <summary>
        /// Идентификатор AutoCAD для предшествующего объекта F
        /// </summary>
        public ObjectId PrevNode;
        /// <summary>
        /// Идентификатор AutoCAD для следующего объекта F
        /// </summary>
        public ObjectId NextNode;
        /// <summary>
        /// Идентификатор AutoCAD для линии F
        /// </summary>
        public ObjectId LinkObjId;
        /// <summary>
        /// Индекс предшествующий F
        /// </summary>
        public int PrevCpInd;
        /// <summary>
        /// Индекс следующий F
        /// </summary>
        public int NextCpInd;
        /// <summary>
        /// Длина элемента F
        /// </summary>
        public double Length;
    }
}
