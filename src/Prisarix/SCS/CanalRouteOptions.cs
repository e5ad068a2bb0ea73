/*
 * Holds the route-tracing options as a single shared instance. It copies mount type, slope mode
 * and point heights onto traces as they are drawn, and reads them back from an existing trace.
 * Instance is created on first read, and the constructor subscribes it to route-trace option
 * changes. ResetOptions drops the stored instance so that the next read builds and subscribes a
 * new one. SetDataToTrace moves the shared start height to each new trace's end height, so drawn
 * segments chain end to start.
 */
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Extensions;
using Prisarix.ObjectLib.Core;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using System;
using System.ComponentModel;

namespace Prisarix.SCS
{
    /// <summary>
    /// Настройки трассировки для дерева настроек трассы
    /// </summary>
    public sealed class CanalRouteOptions : VerticalCanalOptions
    {
        private static CanalRouteOptions _instance;

        private CanalRouteOptions()
        {
            RouteTraceOptionsChangedWeakEventManager.AddListener(TraceRouteOptions, this);
        }

        /// <summary>
        /// Creates the object only when _instance is null. Every other read returns the stored
        /// object.
        /// </summary>
        public static CanalRouteOptions Instance => _instance ?? (_instance = new CanalRouteOptions());

        public static void ResetOptions() => _instance = null;

        private bool _takeHeightFromHObject;


        #region Nested SubOptions

        /// <summary>
        /// Набор настроечных характеристик
        /// </summary>
        [SubProperty]
        public DrawTraceOptions DrawTraceOptions => DrawTraceOptions.Instance;

        /// <summary>
        /// Набор настроечных характеристик маршрутной трассы
        /// </summary>
        [SubProperty]
        public RouteTraceOptions TraceRouteOptions => RouteTraceOptions.Instance;

        #endregion

        #region Properties

        [PropertyOrder(1100)]
        [Property(Text = WireCommonLocalizationDictionary.ТипКрепления_Трассировка, Category = PlatformLocalizationDictionary.Маршрутизатор)]
        public TraceMountType TraceMountType { get; set; }

        /// <summary>
        /// Маршрутизировать по downdrop
        /// </summary>
        [PropertyOrder(1101)]
        [Property(Text = WireCommonLocalizationDictionary.МаршрутизацияPРУstepPодводамСпуска, Category = PlatformLocalizationDictionary.Маршрутизатор)]
        public bool RouteInDowndrop { get; set; } = true;

        [PropertyOrder(201)]
        [Property(Text = PlatformLocalizationDictionary.ЗадаватьВысотуПрокладкиИзИсходногоОбъекта, Category = PlatformLocalizationDictionary.Маршрутизатор)]
        public bool TakeHeightFromHObject
        {
            // The stored flag only counts when slope mode is not SlopeIsAutoChange. For example,
            // if the flag is set to true while auto-change is active, the getter returns false.
            get => TraceRouteOptions.DrawSlopeMode != DrawSlopeMode.SlopeIsAutoChange && _takeHeightFromHObject;
            set => _takeHeightFromHObject = value;
        }

        #endregion

        #region Method

        public override void SetDataToTrace(ITraceObject traceWo)
        {
            // Because && binds tighter than ||, an ScsTrace always reaches the base call. The
            // three vertical kinds reach it only while RouteInDowndrop is true.
            if (traceWo is ScsTrace || traceWo is ScsVericalTrace trace && RouteInDowndrop ||
                traceWo is ScsVerticalCableObject verticalCableObject && RouteInDowndrop ||
                traceWo is ScsVerticalStand verticalStand && RouteInDowndrop)
            {
                base.SetDataToTrace(traceWo);
            }

            if (traceWo is ScsTrace scsTrace)
            {
                scsTrace.MountType = TraceMountType;
                switch (TraceRouteOptions.DrawSlopeMode)
                {
                    // Zero slope gives both ends the configured start height.
                    case DrawSlopeMode.SlopeIsZero:
                        scsTrace.FirstPointHeight = TraceRouteOptions.FirstPointHeight;
                        scsTrace.LastPointHeight = TraceRouteOptions.FirstPointHeight;
                        break;

                    case DrawSlopeMode.SlopeIsHorizontal:
                        scsTrace.SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
                        scsTrace.FirstPointHeight = TraceRouteOptions.FirstPointHeight;
                        // Horizontal mode derives the end height from the trace length and its
                        // start height, using the route options' calculation.
                        scsTrace.LastPointHeight = TraceRouteOptions.CalcLastPointHeight(scsTrace.Length, scsTrace.FirstPointHeight);
                        break;

                    case DrawSlopeMode.SlopeIsAutoChange:
                    // Both automatic modes copy the stored last-point height as it is.
                    case DrawSlopeMode.SlopeIsAutoFromCategory:
                        scsTrace.SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
                        scsTrace.FirstPointHeight = TraceRouteOptions.FirstPointHeight;
                        scsTrace.LastPointHeight = TraceRouteOptions.LastPointHeight;
                        break;

                    // Any slope mode not listed above throws.
                    default: throw new ArgumentOutOfRangeException();
                }

                // When both end heights are equal within epsilon, the trace is marked Slope, which
                // replaces the Horizontal set above.
                if (scsTrace.FirstPointHeight.EqualsWithEpsilon(scsTrace.LastPointHeight))
                {
                    scsTrace.SlopeOrHorizontal = SlopeOrHorizontal.Slope;
                }
                // The heights are saved before the view is refreshed.
                scsTrace.Save();
                scsTrace.UpdateView();

                // The next trace starts where this one ends. For example, a trace ending at 2500
                // makes 2500 both the first and the last height for the next segment.
                TraceRouteOptions.FirstPointHeight = scsTrace.LastPointHeight;
                TraceRouteOptions.LastPointHeight = scsTrace.LastPointHeight;
            }
        }

        public override void GetParamsFromObject(IAcadObject trace)
        {
            if (trace is ScsTrace scsTrace)
            {
                // Reading from a trace forces zero slope and takes its start height and mount
                // type. The base then reads the remaining parameters.
                TraceRouteOptions.DrawSlopeMode = DrawSlopeMode.SlopeIsZero;
                TraceRouteOptions.FirstPointHeight = scsTrace.FirstPointHeight;
                TraceMountType = scsTrace.MountType;
            }

            base.GetParamsFromObject(trace);
        }

        public override void SetLastUsedData(LastSelectedMenuItem data)
        {
            // The base data is written first. Items that are not canal-option items receive only
            // that base data.
            base.SetLastUsedData(data);
            if (!(data is LastUsedCanalOptionsItem lastUsedCanalOptionsItem))
            {
                return;
            }
            lastUsedCanalOptionsItem.IsSetFitting = DrawTraceOptions.IsSetFitting;
            lastUsedCanalOptionsItem.UgoData = VerticalTraceOptions.VerticalTraceUgo;
        }

        public override void SetFromLastUsedData(LastSelectedMenuItem data)
        {
            base.SetFromLastUsedData(data);
            if (!(data is LastUsedCanalOptionsItem lastUsedCanalOptionsItem))
            {
                return;
            }

            // Only values present in the saved item replace the current settings. Missing values
            // leave the current ones unchanged.
            if (lastUsedCanalOptionsItem.IsSetFitting.HasValue)
                DrawTraceOptions.IsSetFitting = lastUsedCanalOptionsItem.IsSetFitting.Value;

            if (lastUsedCanalOptionsItem.UgoData.HasValue)
                VerticalTraceOptions.VerticalTraceUgo =
                    lastUsedCanalOptionsItem.UgoData.Value;
        }

        #endregion
    }
}
