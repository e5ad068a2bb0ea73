using Prisarix.Acad;
using Prisarix.Electrica;
using System;

namespace Prisarix.CAE
{
    /// <summary>
    /// Контейнер данных потребителя
    /// </summary>
    public class ConsumerDataContainer : IConsumerDataContainer
    {
        /// <summary> Активная нагрузка, кВт </summary>
        public double Pnom { get; set; }

        /// <summary> Реактивная нагрузка, кВАр </summary>
        public double Qnom { get; set; }

        /// <summary> Потребитель - это источник питания </summary>
        public bool IsSupply { get; set; }

        /// <summary> Коэффициент мощности </summary>
        public double CosPhi
        {
            get => _cosPhi;
            set
            {
                // Values outside (0, 1] are replaced with 1 rather than rejected, so zero,
                // negative or above-one input silently yields a purely active load and a TgPhi of
                // 0.
                if (value <= 0 || value > 1)
                    _cosPhi = 1;
                else
                    _cosPhi = value;
            }
        }

        /// <summary> Тангенс фи </summary>
        public double TgPhi => (CosPhi > 0) ? Math.Round(Math.Sqrt(1 - CosPhi * CosPhi) / CosPhi, 2) : 0;

        /// <summary> КПД </summary>
        public double Kpd
        {
            get => _Kpd;
            set
            {
                // Same clamp as CosPhi: an efficiency of zero or above one becomes 1, which keeps
                // any division by Kpd away from zero.
                if (value <= 0 || value > 1)
                    _Kpd = 1;
                else
                    _Kpd = value;
            }
        }

        /// <summary> Кол-во </summary>
        public int Count { get; set; } = 1;

        /// <summary> Коэффициент загрузки </summary>
        public double Ki { get; set; } = 1;

        /// <summary> Кратность пускового тока </summary>
        public double Kstart { get; set; } = -1;

        /// <summary> Пусковой ток </summary>
        public double Istart { get; set; } = -1;

        /// <summary> Тип присоединения </summary>
        public ElPhaseEnum Phase { get; set; }

        /// <summary> Ток в номинальном режиме </summary>
        public double Inom { get; set; }

        /// <summary> Идентификатор потребителя </summary>
        public ConsumerId ConsumerId { get; set; }

        /// <summary> Объект AutoCAD </summary>
        public IAcadObject ConsumerObject { get; set; }


        /// <summary>
        /// Defaults of 1 match the setter fallback, so an unset container reads as cos phi 1 and
        /// efficiency 1.
        /// </summary>
        private double _cosPhi = 1;
        private double _Kpd = 1;
    }
}
