using System;
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.CadDataSerialization
{
    /// <summary>
    /// Интерфейс доступа к сериализатору и десериализатору данных
    /// </summary>
    public interface IDataObjectFiler
    {
        /// <summary>
        /// Binds the filer to a native filer pointer; call it before any read or write.
        /// </summary>
        void SetFiler(IntPtr filer);

        /// <summary>
        /// Сериализатор int
        /// </summary>
        /// <param name="value"></param>
        void WriteInt(int value);
        /// <summary>
        /// Readers must use the same order and types as the writes, since values are read back in
        /// sequence.
        /// </summary>
        void WriteIntArr(List<int> intArr);
        void WriteBool(bool value);
        void WriteBoolArr(List<bool> boolArr);
        void WriteByte(byte value);
        void WriteDouble(double value);
        void WriteDoubleArr(List<double> doubleArr);
        void WriteStr(string value);
        void WriteStrArr(List<string> strArr);
        void WriteLong(long value);
        void WriteLongArr(List<long> longArr);
        void WriteHandle(HandleId id);
        void WriteHandleArr(List<HandleId> idArr);
        void WriteGlobalId(GlobalId id);
        void WriteGlobalIdArr(List<GlobalId> idArr);
        void WriteHardPointerId(ObjectId value);
        void WriteSoftPointerId(ObjectId value);
        void WritePoint(Point3d pntArr);
        void WritePointArr(List<Point3d> pntArr);

        /// <summary>
        /// Десериализатор int
        /// </summary>
        /// <returns></returns>
        int ReadInt();
        List<int> ReadIntArr();
        bool ReadBool();
        List<bool> ReadBoolArr();
        byte ReadByte();
        double ReadDouble();
        List<double> ReadDoubleArr();
        string ReadStr();
        List<string> ReadStrArr();
        long ReadLong();
        List<long> ReadLongArr();
        HandleId ReadHandle();
        List<HandleId> ReadHandleArr();
        GlobalId ReadGlobalId();
        List<GlobalId> ReadGlobalIdArr();
        ObjectId ReadHardPointerId();
        ObjectId ReadSoftPointerId();
        Point3d ReadPoint();
        List<Point3d> ReadPointArr();

        /// <summary>
        /// Последняя ошибка в результате сериализации/десериализации
        /// </summary>
        /// <returns></returns>
        ErrCode FilerStatus();

        /// <summary>
        /// Turns an object id into a persistent handle and back, so links can be stored across save
        /// and load.
        /// </summary>
        HandleId GetHandleById(ObjectId id);
        ObjectId GetObjectIdByHandle(HandleId handleId);
    }

    /// <summary>
    /// Интерфейс, который должны поддерживать классы сериализации данных
    /// </summary>
    public interface IDataSerializer
    {
        /// <summary>
        /// Десериализатор данных
        /// </summary>
        /// <param name="filer"></param>
        /// <param name="data"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        ErrCode DataIn(IDataObjectFiler filer, object data, int versionId);

        /// <summary>
        /// Сериализатор данных
        /// </summary>
        /// <param name="filer"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        ErrCode DataOut(IDataObjectFiler filer, object data);

        /// <summary>
        /// Тип, который может сериализовать класс
        /// </summary>
        Type DataType { get; }
    }
}
