using System.Collections.Generic;
using Evos.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Color = Evos.CommonValueObjects.Color;

namespace Evos.Api.Model.PredefinedFamilies;

/// <summary>
/// The families every product of the exchange model may carry: its name, its kind, its place in
/// space and its graphics.
/// </summary>
public static class EvosFamilies
{
    /// <summary> The name of a product. </summary>
    public static ProductNameFamily ProductName { get; } = new ProductNameFamily();

    /// <summary> Where a product belongs: its catalog and its kind. </summary>
    public static ProductCategorizationFamily ProductCategorization { get; } = new ProductCategorizationFamily();

    /// <summary> The placement of an instance in its owner's space. </summary>
    public static SpaceGraphicModelFamily SpaceGraphicModel { get; } = new SpaceGraphicModelFamily();

    /// <summary> The axis of a linear instance. </summary>
    public static AxisFamily Axis { get; } = new AxisFamily();

    /// <summary> A piece of stored (compressible) graphics. </summary>
    public static StaticGraphicCompressibleFamily StaticGraphicCompressible { get; } = new StaticGraphicCompressibleFamily();

    /// <summary> The family of the product name. </summary>
    public sealed class ProductNameFamily : ExchangeFamilyDescription
    {
        internal ProductNameFamily() : base(nameof(ProductName)) => Name = Property<string>(nameof(Name));

        /// <summary> The name. </summary>
        public new IExchangePropertyDescription<string> Name { get; }
    }

    /// <summary> The family of the categorization. </summary>
    public sealed class ProductCategorizationFamily : ExchangeFamilyDescription
    {
        internal ProductCategorizationFamily() : base(nameof(ProductCategorization))
        {
            Catalog = Property<string>(nameof(Catalog));
            ProductKind = Property<ProductKind>(nameof(ProductKind));
        }

        /// <summary> The catalog (category) of the product. </summary>
        public IExchangePropertyDescription<string> Catalog { get; }

        /// <summary> What the product stands for. </summary>
        public IExchangePropertyDescription<ProductKind> ProductKind { get; }
    }

    /// <summary> The family of the placement. </summary>
    public sealed class SpaceGraphicModelFamily : ExchangeFamilyDescription
    {
        internal SpaceGraphicModelFamily() : base(nameof(SpaceGraphicModel)) => Transformation = Property<TransformationMatrix>(nameof(Transformation));

        /// <summary> The transformation from the instance's space to its owner's. </summary>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; }
    }

    /// <summary> The family of the axis. </summary>
    public sealed class AxisFamily : ExchangeFamilyDescription
    {
        internal AxisFamily() : base(nameof(Axis)) => InterpolationPoints = Property<IReadOnlyList<Position3D>>(nameof(InterpolationPoints));

        /// <summary> The points the axis passes through, in metres. </summary>
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> InterpolationPoints { get; }
    }

    /// <summary> The family of stored graphics. </summary>
    public sealed class StaticGraphicCompressibleFamily : ExchangeFamilyDescription
    {
        internal StaticGraphicCompressibleFamily() : base(nameof(StaticGraphicCompressible)) => Color = Property<Color>(nameof(Color));

        /// <summary> The colour of the graphics. </summary>
        public IExchangePropertyDescription<Color> Color { get; }
    }
}
