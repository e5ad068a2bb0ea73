using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    /// <summary>
    /// Базовый класс заливки линий одинаковой освещённости.
    /// Аварийное освещение.
    /// </summary>
    [UgoType(3119,
        Text = WireCommonLocalizationDictionary.AcadFilledIsolineComplex,
        Version = Version,
        IsVisibleInUgoEditor = false)]
    public sealed class AcadFilledIsolineEmergencyComplex : AcadFilledIsolineComplex
    {
        /// <summary>
        /// The emergency variant has its own UGO type number but the same version and text as the
        /// base fill. Keep Version in step with the base when either changes.
        /// </summary>
        public new const int Version = 4;

        #region Инициализация

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Чистый Net</param>
        public AcadFilledIsolineEmergencyComplex(IAcadNet net) : base(net)
        {
        }

        #endregion Инициализация
    }
}
