using System;

using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Cad.DataContainers
{
    /// <summary>
    /// Интерфейс доступа к данным контроллера связей
    /// </summary>
    public interface ICadWoDataContainer
    {
        /// <summary>
        /// Native pointer to the container data.
        /// </summary>
        IntPtr ToIntPtr { get; }
        /// <summary>
        /// Копирует данные из другого контейнера
        /// </summary>
        /// <param name="copyFrom"></param>
        void CopyFrom(ICadWoDataContainer copyFrom);

        /// <summary>
        /// Версия данных объекта
        /// </summary>
        int ContVersion { get; set; }
        /// <summary>
        /// UgoId may be replaced while OrigUgoId keeps the first one.
        /// </summary>
        ObjectId UgoId { get; set; }
        ObjectId OrigUgoId { get; set; }
        ObjectId CompOwnerId { get; set; }
        bool AllowOrient { get; set; }
        bool CurrentHl { get; set; }
        CwColor HlColor { get; set; }
        double ScaleFactor { get; set; }
        double AcadUnit { get; set; }
        WiseObjectType WoType { get; set; }
        ClassType WoClassType { get; set; }
        /// <summary>
        /// Name spelled as it stands; renaming it breaks callers.
        /// </summary>
        int PourposeType { get; set; }
        int DepId { get; set; }
        bool IsIncut { get; set; }
        /// <summary>
        /// true - использовать на входные тач-точки как на выходные
        /// </summary>
        bool IsIndependentMode { get; set; }
        /// <summary>
        /// true - очищать все тач-точки согласно их настройкам в мягкключе а так же точки отвечающие за подключение вырезов
        /// </summary>
        bool SoftGripMode { get; set; }
        /// <summary>
        /// true - записывать точки подключения в мягкий ключ
        /// </summary>
        bool IsCpModified { get; set; }
        /// <summary>
        /// Kept with the other flags and copied by CopyFrom.
        /// </summary>
        bool Permanent3dMode { get; set; }
    }
}
