namespace Prisarix.Acad.Interop.SmartPtr
{
    using Prisarix.Acad.Interop.Interface;
    using Prisarix.NativeWrappersGenerator;

    /// <summary>
    /// Класс для работы с SmartPtr Line
    /// </summary>
    [NativeAPI]
    public struct LinePtr
    {
        /// <summary>
        /// Holder structs mirror native smart pointers; each carries only the interface reference,
        /// so its lifetime follows the native pointer it was filled from.
        /// </summary>
        public ILine Line;
    }

    /// <summary>
    /// Класс для работы с SmartPtr Text
    /// </summary>
    [NativeAPI]
    public struct TextPtr
    {
        public IText Text;
    }

    [NativeAPI]
    public struct WlMatrix3dPtr
    {
        /// <summary>
        /// Holds a matrix interface under the field name Ptr, unlike the other holders named after
        /// their type.
        /// </summary>
        public IWlMatrix3D Ptr;
    }

    /// <summary>
    /// Класс для работы с SmartPtr Table
    /// </summary>
    [NativeAPI]
    public struct TablePtr
    {
        public ITable Table;
    }

    /// <summary>
    /// Класс для работы с SmartPtr Widget
    /// </summary>
    [NativeAPI]
    public struct WidgetPtr
    {
        public IWidget Widget;
    }

    /// <summary>
    /// Класс для работы с SmartPtr Page
    /// </summary>
    [NativeAPI]
    public struct PagePtr
    {
        public IPage Page;
    }
    /// <summary>
    /// Класс для работы с SmartPtr Block
    /// </summary>
    [NativeAPI]
    public struct BlockPtr
    {
        public IBlock Block;
    }


    /// <summary>
    /// Класс для работы с SmartPtr CadDocument
    /// </summary>
    [NativeAPI]
    public struct CadDocumentPtr
    {
        /// <summary>
        /// CadDocument and CwDocument are separate holders; a pointer of one kind is not
        /// interchangeable with the other.
        /// </summary>
        public ICadDocument CadDocument;
    }

    /// <summary>
    /// Класс для работы с SmartPtr CwDocument
    /// </summary>
    [NativeAPI]
    public struct CwDocumentPtr
    {
        public ICwDocument CwDocument;
    }

    /// <summary>
    /// Класс для работы с SmartPtr CadDatabase
    /// </summary>
    [NativeAPI]
    public struct CadDatabasePtr
    {
        /// <summary>
        /// Database holder, distinct from the document holders above.
        /// </summary>
        public ICadDatabase CadDatabase;
    }

    /// <summary>
    /// Класс для работы с SmartPtr CadEntityWrp
    /// </summary>
    [NativeAPI]
    public struct CadEntityWrpPtr
    {
        public ICadEntityWrp CadEntityWrp;
    }

    /// <summary>
    /// Класс для работы с SmartPtr CadCppObject
    /// </summary>
    [NativeAPI]
    public struct CadCppObjectPtr
    {
        /// <summary>
        /// Generic holder for any native object, again exposed through a field named Ptr.
        /// </summary>
        public ICadCppObject Ptr;
    }
}
