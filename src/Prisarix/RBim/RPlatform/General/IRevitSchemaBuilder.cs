/*
 * Fluent builder for an extensible-storage schema. The setters return the builder for chaining,
 * each Add method returns an IRevitFieldBuilder for its field, and Finish yields the IRevitSchema.
 * Read and write access use RevitAccessLevel.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitSchemaBuilder
    {
        IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel);
        IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel);
        IRevitSchemaBuilder SetVendorId(string vendorId);
        IRevitSchemaBuilder SetSchemaName(string schemaName);
       
        IRevitSchema Finish();

        IRevitFieldBuilder AddSimpleField<T>(string fieldName);
        IRevitFieldBuilder AddArrayField<T>(string fieldName);
        IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName);
        IRevitFieldBuilder AddPositionField(string fieldName);
        IRevitFieldBuilder AddRotationField(string fieldName);
    }
}
