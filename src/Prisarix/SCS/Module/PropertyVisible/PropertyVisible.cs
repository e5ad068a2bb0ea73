/*
 * Supplies filter-property providers whose Visible flag comes from the IScsValueSettingService
 * flags. Each nested class takes the service in its constructor, rejects null there through Guard
 * and keeps it. Each Visible access reads the service's properties again, so nothing is cached in
 * these classes. The outer PropertyVisible class only groups the providers.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.PathEstimation;

namespace Prisarix.SCS.Module.PropertyVisible
{
    public class PropertyVisible
    {
        #region ValueSetting

        /// <summary>
        /// МУЛЬТИДОСТУП
        /// Включено ли комутационное поле 
        /// </summary>
        public sealed class ScsValueSettingServiceHasNotCommutation : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            #region Constructor

            public ScsValueSettingServiceHasNotCommutation(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            #endregion
            /// <summary>
            /// True only while HasCommutation is false.
            /// </summary>
            public bool Visible => _service.HasCommutation == false;
        }

        /// <summary>
        /// МУЛЬТИДОСТУП
        /// Со стороны оборудования
        /// </summary>
        public sealed class ScsValueSettingServiceHasNotSecondView : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            #region Constructor

            public ScsValueSettingServiceHasNotSecondView(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            #endregion
            /// <summary>
            /// True only while HasSecondView is false, whatever the commutation flag is.
            /// </summary>
            public bool Visible => _service.HasSecondView == false;
        }

        /// <summary>
        /// МУЛЬТИДОСТУП
        /// Со стороны оборудования и включено комутационное поле 
        /// </summary>
        public sealed class ScsValueSettingServiceHasNotSecondViewAndHasCommutation : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            #region Constructor

            public ScsValueSettingServiceHasNotSecondViewAndHasCommutation(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            #endregion

            public bool Visible
            {
                get
                {
                    IScsValueSettingService service = _service;
                    // Both conditions must hold: with HasSecondView false and HasCommutation true
                    // the result is true, and every other combination gives false.
                    return service != null && service.HasSecondView == false && service.HasCommutation;
                }
            }
        }

        /// <summary>
        /// МТС
        /// Оборудование присутствует 
        /// </summary>
        public sealed class ScsValueSettingServiceHasPhoneCross : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            #region Constructor

            public ScsValueSettingServiceHasPhoneCross(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            #endregion

            /// <summary>
            /// Passes HasPhoneCross through unchanged.
            /// </summary>
            public bool Visible => _service.HasPhoneCross;
        }

        /// <summary>
        /// МУЛЬТИДОСТУП
        /// Со стороны оборудования
        /// </summary>
        public sealed class ScsValueSettingServiceHasSecondViewAndHasNotCommutation : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            #region Constructor

            public ScsValueSettingServiceHasSecondViewAndHasNotCommutation(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            #endregion

            public bool Visible
            {
                get
                {
                    IScsValueSettingService service = _service;
                    // The opposite pairing of
                    // ScsValueSettingServiceHasNotSecondViewAndHasCommutation: true only when
                    // HasSecondView is true and HasCommutation is false.
                    return service != null && service.HasSecondView && service.HasCommutation == false;
                }
            }
        }

        /// <summary>
        /// Отображается свойство ТолькоЛиния только в том случае, когда включена оценка.
        /// </summary>
        public sealed class TraceRoutingMethodIsEstimation : IFilterPropertyProvider
        {
            private readonly IScsValueSettingService _service;

            public TraceRoutingMethodIsEstimation(IScsValueSettingService service)
            {
                Guard.ThrowIf.Argument.IsNull(service, nameof(service));

                _service = service;
            }

            /// <summary>
            /// True only for the Estimation routing method; every other TraceRoutingMethodEnum
            /// value hides the property.
            /// </summary>
            public bool Visible => _service.TraceRoutingMethod == TraceRoutingMethodEnum.Estimation;
        }

        #endregion
    }
}
