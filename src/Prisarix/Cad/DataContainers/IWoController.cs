using System;

using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.DataContainers
{
    /// <summary>
    /// Интерфейс класса доступа к ассоциированным данным объекта
    /// # Предоставляет интерфейс доступа к ассоциированным данным объекта AcDbEntity.
    /// Содержит общие данные объекта.
    /// Управляет состоянием точек соединения.
    /// Сбор и содержание дополнительных данных об объекте.
    /// Данные объекта
    /// </summary>
    public interface IWoController
    {
        /// <summary>
        /// Native pointer to the controller.
        /// </summary>
        IntPtr ToIntPtr { get; }
        /// <summary>
        /// Получить доступ к cad объекту
        /// </summary>
        ICadCliEntity CadObject { get; }
        /// <summary>
        /// Копирование данных
        /// </summary>
        /// <param name="woController"></param>
        void CopyFrom(IWoController woController);

        /// <summary>
        /// Получить доступ к контроллеру данных входов и выходов
        /// </summary>
        IWoConnectionController ConnectionController { get; }

        /// <summary>
        /// Shared object data; the properties below read and write the same values.
        /// </summary>
        ICadWoDataContainer WoData { get; }
        IDsData DsData { get; }

        /// <summary>
        /// Родитель, если есть
        /// </summary>
        ObjectId CompositOwner { get; set; }
        
        /// <summary>
        /// true - использовать входные тач-точки как выходные
        /// </summary>
        bool IsIndependentMode { get; set; }

        /// <summary>
        /// With changeOrigId true (the default) OrigUgoId is set too; pass false to keep the first
        /// value.
        /// </summary>
        void SetUgoId(ObjectId ugoId, bool changeOrigId = true);
        ObjectId UgoId { get; }
        ObjectId OrigUgoId { get; set; }
        bool AllowOrientation { get; set; }
        bool IsVolumeIncut { get; set; }
        /// <summary>
        /// UnhighlightObject reverses this.
        /// </summary>
        void HighlightObject(CwColor color);
        void UnhighlightObject();
        double ScaleFactor { get; set; }
        double AcadUnit { get; set; }
        int DepositId { get; set; }
        WiseObjectType WoType { get; set; }
        ClassType WoClassType { get; set; }
        int PourposeType { get; set; }
        /// <summary>
        /// Read-only; the value is set through WoData.SoftGripMode.
        /// </summary>
        bool IsSoftGripMode { get; }

        bool Permanent3dMode { get; set; }
    }
}
