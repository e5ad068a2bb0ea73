/*
 * Carries a collector and exposes the values that the EVOS attributes export for it: a display
 * name and an article string. The article string also serves as the product key.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.Platform.Localization;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Localization;

namespace Prisarix.Heating.Nets.Collector
{
    /// <summary>
    /// Свойства для колектора, которые в дальнейщем будут декорированы сервисом для экспорта в EVOS
    /// </summary>
    [EvosProduct(typeof(CollectorEvosProductPublisher))]
    public sealed class CollectorPublishingContext
    {
        /// <summary>
        /// Имя продукта
        /// </summary>
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), true)]
        public string ProductName
        {
            get
            {
                // The label wins unless it is blank or a single dash. Next comes the localized
                // UgoType text of the collector's runtime type, and last a fixed dictionary entry.
                if (!string.IsNullOrWhiteSpace(Collector.Label) && Collector.Label != "-")
                {
                    return Collector.Label;
                }
                var typeText = Collector.GetType().GetLocalizedText<UgoTypeAttribute>(a => a?.Text);
                if (string.IsNullOrWhiteSpace(typeText))
                {
                    return HtNetsLocalizationDictionary.Коллектор.GetLocalizedString();
                }
                return typeText;
            }
        }

        /// <summary>
        /// Артикул изделия производителя
        /// </summary>
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string ManufacturerArticle 
        {
            get
            {
                var collector = Collector;
                // All seven parameters are joined, so collectors with equal values share one
                // product. For example, Length 300, Depth 80, Height 100, spacings 50 and 50, 4
                // outputs and AutoResize false give Collector_300_80_100_50_50_4_False.
                return $"Collector_{collector.Length}_{collector.Depth}_{collector.Height}_{collector.DistanceBetweenOutputs}_{collector.DistanceBetweenPipes}_{collector.OutputCount}_{collector.AutoResize}";
            }
        }

        /// <summary>
        /// Коллектор
        /// </summary>
        public Collector Collector { get; init; }
    }
}
