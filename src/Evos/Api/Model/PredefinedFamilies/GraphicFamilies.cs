using System;
using Evos.CommonValueObjects;

namespace Evos.Api.Model.PredefinedFamilies;

/// <summary>
/// The families of the graphics products: the identity of a model object and of its project, the
/// hash of shared graphics and the marks of specification objects.
/// </summary>
public static class GraphicFamilies
{
    /// <summary> The identity of an object of the source model. </summary>
    public static ModelObjectIdFamily ModelObjectId { get; } = new ModelObjectIdFamily();

    /// <summary> The project an object comes from. </summary>
    public static ProjectGuidFamily ProjectGuid { get; } = new ProjectGuidFamily();

    /// <summary> The hash of shared graphics. </summary>
    public static GraphicHashCodeFamily GraphicHashCode { get; } = new GraphicHashCodeFamily();

    /// <summary> The name of a product made of several. </summary>
    public static ComplexProductNameFamily ComplexProductName { get; } = new ComplexProductNameFamily();

    /// <summary> The object type of a specification object. </summary>
    public static SpecificationObjectTypeMarkerDefinitionFamily SpecificationObjectTypeMarkerDefinition { get; } = new SpecificationObjectTypeMarkerDefinitionFamily();

    /// <summary> The form of an opening. </summary>
    public static OpeningFormDefinitionFamily OpeningFormDefinition { get; } = new OpeningFormDefinitionFamily();

    /// <summary> The family of the model object identity. </summary>
    public sealed class ModelObjectIdFamily : ExchangeFamilyDescription
    {
        internal ModelObjectIdFamily() : base(nameof(ModelObjectId)) => ObjectId = Property<Guid>(nameof(ObjectId));

        /// <summary> The identifier of the object in the source model. </summary>
        public IExchangePropertyDescription<Guid> ObjectId { get; }
    }

    /// <summary> The family of the project identity. </summary>
    public sealed class ProjectGuidFamily : ExchangeFamilyDescription
    {
        internal ProjectGuidFamily() : base(nameof(ProjectGuid)) => ProjectId = Property<Guid>(nameof(ProjectId));

        /// <summary> The identifier of the project. </summary>
        public IExchangePropertyDescription<Guid> ProjectId { get; }
    }

    /// <summary> The family of the graphics hash. </summary>
    public sealed class GraphicHashCodeFamily : ExchangeFamilyDescription
    {
        internal GraphicHashCodeFamily() : base(nameof(GraphicHashCode)) => HashCode = Property<Guid>(nameof(HashCode));

        /// <summary> The hash of the geometry of the graphics. </summary>
        public IExchangePropertyDescription<Guid> HashCode { get; }
    }

    /// <summary> The family of the complex product name. </summary>
    public sealed class ComplexProductNameFamily : ExchangeFamilyDescription
    {
        internal ComplexProductNameFamily() : base(nameof(ComplexProductName)) => Name = Property<string>(nameof(Name));

        /// <summary> The name. </summary>
        public new IExchangePropertyDescription<string> Name { get; }
    }

    /// <summary> The family of the specification object type. </summary>
    public sealed class SpecificationObjectTypeMarkerDefinitionFamily : ExchangeFamilyDescription
    {
        internal SpecificationObjectTypeMarkerDefinitionFamily() : base(nameof(SpecificationObjectTypeMarkerDefinition)) => ObjectType = Property<string>(nameof(ObjectType));

        /// <summary> The text of the object type. </summary>
        public IExchangePropertyDescription<string> ObjectType { get; }
    }

    /// <summary> The family of the opening form. </summary>
    public sealed class OpeningFormDefinitionFamily : ExchangeFamilyDescription
    {
        internal OpeningFormDefinitionFamily() : base(nameof(OpeningFormDefinition)) => ФормаПроходки = Property<CustomEnumValue>(nameof(ФормаПроходки));

        /// <summary> The form of the opening. </summary>
        public IExchangePropertyDescription<CustomEnumValue> ФормаПроходки { get; }
    }
}
