using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.Identifiers;
using Evos.Api.Model.Output;
using Evos.Api.Model.PredefinedFamilies;
using Evos.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Color = Evos.CommonValueObjects.Color;

namespace Evos.Api.Model;

/// <summary>
/// An in-memory exchange model under construction. Products, instances and systems are kept in
/// the order they were added; <see cref="Build"/> checks them and hands out the model.
/// </summary>
internal sealed class ExchangeModelBuilder : IExchangeModelBuilder, IExchangeGraphicsBuilder, IReadOnlyExchangeModel
{
    private readonly List<Product> _products = new();
    private readonly List<ExchangeSystem> _systems = new();
    private readonly Dictionary<EvosModelId, ExistingProduct> _existingProducts = new();
    private readonly Dictionary<Guid, CreatedProduct> _graphicProducts = new();

    public ExchangeModelBuilder(Guid projectId) => ProjectId = projectId;

    public Guid ProjectId { get; }

    public IExchangeGraphicsBuilder GraphicsBuilder => this;

    IReadOnlyList<IReadOnlyExchangeProduct> IReadOnlyExchangeModel.Products => _products;

    IReadOnlyList<IReadOnlyExchangeSystem> IReadOnlyExchangeModel.Systems => _systems;

    public INewExchangeProduct NewProduct() => Add(new CreatedProduct(this));

    public IExchangeLinearProduct NewLinearProduct(Length length, LinearProfile profile) =>
        Add(new LinearProduct(this, length ?? throw new ArgumentNullException(nameof(length)), profile ?? throw new ArgumentNullException(nameof(profile))));

    public IExistingExchangeProduct GetOrAddExistingProduct(EvosModelId productId)
    {
        if (productId == null) throw new ArgumentNullException(nameof(productId));
        if (!_existingProducts.TryGetValue(productId, out ExistingProduct? product))
        {
            product = Add(new ExistingProduct(this, productId));
            _existingProducts.Add(productId, product);
        }
        return product;
    }

    public IExchangeSystem NewSystem(string designation, Color color)
    {
        if (string.IsNullOrEmpty(designation)) throw new ArgumentException("The system must have a designation.", nameof(designation));
        var system = new ExchangeSystem(designation, color ?? throw new ArgumentNullException(nameof(color)));
        _systems.Add(system);
        return system;
    }

    public IExchangeProductInstance AddGraphic(INewExchangeProduct product, MeshGraphic graphic)
        => AddGraphicToProductAsInstance(product, graphic);

    public IExchangeProductInstance AddGraphicToProductAsInstance(INewExchangeProduct product, MeshGraphic graphic)
    {
        if (graphic == null) throw new ArgumentNullException(nameof(graphic));
        Product owner = Own(product);
        CreatedProduct graphicProduct = Add(new CreatedProduct(this) { Graphic = graphic });
        graphicProduct.Properties.SetValue(EvosFamilies.ProductCategorization.ProductKind, ProductKind.Geometry);
        return owner.NewProductInstance(graphicProduct);
    }

    public IReadOnlyList<IExchangeProductInstance> AddGraphicParts(INewExchangeProduct product, IReadOnlyList<HashedMeshGraphic> graphics)
    {
        if (graphics == null) throw new ArgumentNullException(nameof(graphics));
        Product owner = Own(product);
        var instances = new List<IExchangeProductInstance>(graphics.Count);
        foreach (HashedMeshGraphic graphic in graphics)
        {
            if (!_graphicProducts.TryGetValue(graphic.Hash, out CreatedProduct? graphicProduct))
            {
                graphicProduct = Add(new CreatedProduct(this) { HashedGraphic = graphic });
                graphicProduct.KeyProperties.SetValue(GraphicFamilies.GraphicHashCode.HashCode, graphic.Hash);
                graphicProduct.Properties.SetValue(EvosFamilies.ProductCategorization.ProductKind, ProductKind.Geometry);
                _graphicProducts.Add(graphic.Hash, graphicProduct);
            }
            instances.Add(owner.NewProductInstance(graphicProduct));
        }
        return instances;
    }

    public OperationResult<IReadOnlyExchangeModel> Build()
    {
        var output = new List<OperationOutputEntry>();
        foreach (Product product in _products)
        {
            ReportKeyAndNonKey(product, output);
            foreach (ProductInstance instance in product.Instances)
            {
                ReportKeyAndNonKey(instance, output);
                if (instance.System is ExchangeSystem system && !_systems.Contains(system))
                {
                    output.Add(new OperationOutputEntry(OutputLevel.Error, $"The system '{system.Designation}' of an instance of {product} is not a system of this model."));
                }
            }
        }

        bool failed = output.Any(entry => entry.Level >= OutputLevel.Error);
        return failed
            ? new OperationResult<IReadOnlyExchangeModel>(OperationResultState.Error, null!, output, null)
            : new OperationResult<IReadOnlyExchangeModel>(OperationResultState.Ok, this, output, null);
    }

    private static void ReportKeyAndNonKey(PropertyContainer container, ICollection<OperationOutputEntry> output)
    {
        foreach (IExchangePropertyDescription description in container.KeyProperties.Values.Keys)
        {
            if (container.Properties.HasValue(description))
            {
                output.Add(new OperationOutputEntry(OutputLevel.Error, $"The property '{description.FamilyDescription.Name}.{description.Name}' of {container} is both a key and a non-key property."));
            }
        }
    }

    private T Add<T>(T product) where T : Product
    {
        _products.Add(product);
        return product;
    }

    private Product Own(IExchangeProduct product)
    {
        if (product == null) throw new ArgumentNullException(nameof(product));
        if (product is not Product own || own.Builder != this)
        {
            throw new ArgumentException("The product is not a product of this model.", nameof(product));
        }
        return own;
    }

    private abstract class PropertyContainer : IExchangePropertyContainer
    {
        private readonly ExchangePropertyValues _properties = new();
        private readonly ExchangePropertyValues _keyProperties = new();

        public IExchangePropertyValues Properties => _properties;

        public IExchangePropertyValues KeyProperties => _keyProperties;

        IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.Properties => _properties;

        IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.KeyProperties => _keyProperties;

        public IReadOnlyExchangePropertyContainer AsReadOnly() => this;

        public override string ToString()
        {
            string keys = _keyProperties.ToString();
            return string.IsNullOrEmpty(keys) ? GetType().Name : $"{GetType().Name} [{keys}]";
        }
    }

    private abstract class Product : PropertyContainer, IExchangeProduct, IReadOnlyExchangeProduct
    {
        private readonly List<ProductInstance> _instances = new();

        protected Product(ExchangeModelBuilder builder) => Builder = builder;

        public ExchangeModelBuilder Builder { get; }

        public IReadOnlyList<ProductInstance> Instances => _instances;

        public IReadOnlyList<IExchangeProductInstance> ProductInstances => _instances;

        IReadOnlyList<IReadOnlyExchangeProductInstance> IReadOnlyExchangeProduct.ProductInstances => _instances;

        public IExchangeProductInstance NewProductInstance(INewExchangeProduct childProduct)
        {
            if (childProduct == null) throw new ArgumentNullException(nameof(childProduct));
            if (childProduct is not CreatedProduct child || child.Builder != Builder)
            {
                throw new ArgumentException("The product is not a product of this model.", nameof(childProduct));
            }
            if (ReferenceEquals(child, this) || child.Contains(this))
            {
                throw new InvalidOperationException("A product cannot contain itself.");
            }
            var instance = new ProductInstance(this, child);
            _instances.Add(instance);
            return instance;
        }

        private bool Contains(Product product)
        {
            foreach (ProductInstance instance in _instances)
            {
                if (ReferenceEquals(instance.Child, product) || instance.Child.Contains(product))
                {
                    return true;
                }
            }
            return false;
        }
    }

    private class CreatedProduct : Product, INewExchangeProduct, IReadOnlyNewExchangeProduct
    {
        public CreatedProduct(ExchangeModelBuilder builder) : base(builder)
        {
        }

        /// <summary> The mesh of a graphics product, or null. </summary>
        public MeshGraphic? Graphic { get; init; }

        /// <summary> The shared mesh of a graphics product, or null. </summary>
        public HashedMeshGraphic? HashedGraphic { get; init; }
    }

    private sealed class LinearProduct : CreatedProduct, IExchangeLinearProduct
    {
        public LinearProduct(ExchangeModelBuilder builder, Length length, LinearProfile profile) : base(builder)
        {
            Length = length;
            Profile = profile;
        }

        public Length Length { get; }

        public LinearProfile Profile { get; }
    }

    private sealed class ExistingProduct : Product, IExistingExchangeProduct, IReadOnlyExistingExchangeProduct
    {
        public ExistingProduct(ExchangeModelBuilder builder, EvosModelId productId) : base(builder) => ProductId = productId;

        public EvosModelId ProductId { get; }

        public override string ToString() => $"{nameof(ExistingProduct)} {ProductId}";
    }

    private sealed class ProductInstance : PropertyContainer, IExchangeProductInstance, IReadOnlyExchangeProductInstance
    {
        public ProductInstance(Product owner, CreatedProduct child)
        {
            OwnerProduct = owner;
            Child = child;
        }

        public Product OwnerProduct { get; }

        public CreatedProduct Child { get; }

        public IExchangeProduct Owner => OwnerProduct;

        public INewExchangeProduct Product => Child;

        public IExchangeSystem? System { get; set; }

        public EvosInstanceRef? Level { get; set; }

        IReadOnlyExchangeProduct IReadOnlyExchangeProductInstance.Owner => OwnerProduct;

        IReadOnlyNewExchangeProduct IReadOnlyExchangeProductInstance.Product => Child;

        IReadOnlyExchangeSystem? IReadOnlyExchangeProductInstance.System => System as IReadOnlyExchangeSystem;
    }

    private sealed class ExchangeSystem : PropertyContainer, IExchangeSystem, IReadOnlyExchangeSystem
    {
        public ExchangeSystem(string designation, Color color)
        {
            Designation = designation;
            Color = color;
        }

        public string Designation { get; }

        public Color Color { get; }

        public override string ToString() => $"{nameof(ExchangeSystem)} {Designation}";
    }
}
