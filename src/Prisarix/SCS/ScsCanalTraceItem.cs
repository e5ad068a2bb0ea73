/*
 * Wraps one trace segment as a tree item. The constructor subscribes to the segment's property
 * changes and re-raises them as the item's own, so views bound to the item refresh. The item's
 * title, tree image, property-grid image, wire trace segment and grooming identity are all read
 * from the held segment, which is fixed for the item's lifetime.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS
{
    /// <summary>
    /// Элемент для отображения трассы
    /// </summary>
    /// <typeparam name="T">Тип СК</typeparam>
    public partial class ScsCanalTraceItem<T>: ItemComposite, IPropertyGridImageProvider, IScsCanalTraceItem, IMarkableObject, IGroomingItemIdProvider where T: IAcadObject
    {
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="trace">Сегмент трассы</param>
        public ScsCanalTraceItem(T trace)
        {
            TracePrp = trace;
            // A null segment only skips the subscription; the constructor itself still completes.
            if (trace != null)
            {
                trace.PropertyChanged += TraceOnPropertyChanged;
            }
            InvokePropertyGridImageChanged();
        }
        
        private void TraceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The item raises the change under the same property name the segment reported, so
            // bindings keyed to segment property names keep working against the item.
            base.InvokePropertyChanged(propertyChangedEventArgs.PropertyName);
        }
        /// <inheritdoc />
        public override string Text => TracePrp.TitleName;
        /// <summary>
        /// Сегмент трассы
        /// </summary>
        [SubProperty]
        public T TracePrp { get; }
        /// <inheritdoc />
        public override IEnumerable<System.Enum> Images => new List<System.Enum> { TracePrp.Image };
        /// <summary>
        /// Yields null when the segment does not provide a property-grid image itself.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => (TracePrp as IPropertyGridImageProvider)?.PropertyGridImage;

        /// <inheritdoc />
        public event System.EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <inheritdoc />
        public IScsWireTraceSegment WireTraceSegment => TracePrp as IScsWireTraceSegment;

        /// <inheritdoc />
        public IGroomingItemId GetGroomingItemId()
        {
            // The grooming identity is built from the segment's AcId, so grooming data for the
            // item is keyed by the drawing object rather than by this wrapper.
            return new GroomingTraceId(id: TracePrp.AcId);
        }
    }
}
