/*
 * Options applied where a canal leads onto a trace. They add a mount type and an optional laying
 * height to the floating-window canal options. A null Height means automatic. Setting Height
 * passes a value to HeightHelper and raises the shared canal options changed event. SetDataToTrace
 * sets the mount type on an ScsTrace, lets the base apply its data, and overrides the end heights
 * only when Height has a value.
 */
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.ObjectLib.Core;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio;
using System.ComponentModel;

namespace Prisarix.SCS
{
    /// <summary>
    /// Настройки параметров трасс канала на выходе трассы
    /// </summary>
    [CategoryOrders(ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, 1)]
    public sealed class CanalToTraceOptions : FloatingWindowCanalOptions, ITraceDataSetter
    {
        #region FloatingProperties

        private double? _height;

        #endregion

        #region Properties

        [PropertyOrder(1100)]
        [Property(Text = WireCommonLocalizationDictionary.ТипКрепления_Трассировка, Category = PlatformLocalizationDictionary.Маршрутизатор)]
        public TraceMountType TraceMountType { get; set; }

        /// <summary>
        /// Высота прокладки
        /// </summary>
        [PropertyOrder(2)]
        [Property(Text = ObjectLibCoreLocalizationDictionary.ВысотаПрокладки_Мм, TypeConverter = typeof(CanalToTraceHeightValuesProvider), Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, HasResetMenuItem = true)]
        public double? Height
        {
            get => _height;
            // Every set raises the change event, including a null value or one equal to the
            // current value.
            set
            {
                _height = value;
                if (_height.HasValue)
                {
                    // The value is passed to HeightHelper, whose HeightList feeds the entries of
                    // the height drop-down.
                    HeightHelper.AddNewHeight(_height.Value);
                }
                ObjectLib.Core.Canals.CanalService.CanalOptions.Instance.InvokeOptionsChanged();
            }
        }

        #endregion

        #region Method

        public void SetDataToTrace(ITraceObject traceWo)
        {
            if (traceWo is ScsTrace scsTrace)
            {
                scsTrace.MountType = TraceMountType;
            }
            base.SetDataToTrace(traceWo);

            if (Height.HasValue)
            {
                // Passing the same value for both ends gives a level trace at that height.
                HeightHelper.SetHeight(traceWo, Height.Value, Height.Value);
            }
        }

        public void GetParamsFromObject(IAcadObject obj)
        {
            base.GetParamsFromObject(obj);

            if (obj is ScsTrace line)
            {
                // The trace height is taken only when a fixed height is already set. In automatic
                // mode Height stays null. Because this goes through the setter, it also raises the
                // change event.
                if (_height.HasValue)
                    Height = line.Height;
                TraceMountType = line.MountType;
            }
        }

        public void SetLastUsedData(LastSelectedMenuItem data)
        {
            base.SetLastUsedData(data);
        }

        /// <summary>
        /// Only LastUsedCanalOptionsItem data is applied, through the typed overload. Any other
        /// item kind is ignored.
        /// </summary>
        public override void SetFromLastUsedData(LastSelectedMenuItem lastUsedCanalOptionsItem)
        {
            if (lastUsedCanalOptionsItem is LastUsedCanalOptionsItem item)
            {
                SetFromLastUsedData(item);
            }
        }

        public void SetFromLastUsedData(LastUsedCanalOptionsItem data)
        {
            base.SetFromLastUsedData(data);
        }

        #endregion
    }
}
