/*
 * Emergency-lighting variant of the isoline complex. It adds no behaviour of its own, only a
 * separate UgoType id and Version, and inherits Illumination and the tooltip.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    /// <summary>
    /// Базовый класс линии одинаковой освещённости.
    /// Аварийное освещение
    /// </summary>
    [UgoType(3112,
        Text = ElsLocalizationDictionary.AcadIsolineComplex,
        Version = Version,
        IsVisibleInUgoEditor = false)]
    public sealed class AcadIsolineEmergencyComplex : AcadIsolineComplex
    {
        /// <summary>
        /// Hides the base Version so the attribute on this sealed class reads its own constant.
        /// </summary>
        public new const int Version = 4;

        #region Инициализация

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Чистый Net</param>
        public AcadIsolineEmergencyComplex(IAcadNet net) : base(net)
        {
        }

        #endregion Инициализация
    }
}
