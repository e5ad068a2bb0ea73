/*
 * Builds an extensible-storage schema through the host SchemaBuilder. Construction sets both
 * access levels to public, and the setters then adjust the same builder. The field methods hand
 * back a separate field builder for per-field settings, and Finish turns the accumulated state
 * into a RevitSchema.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

/// <summary>
/// Wraps the host schema builder; each fluent setter applies the change to the wrapped builder and
/// returns this wrapper.
/// </summary>
internal sealed class RevitSchemaBuilder : IRevitSchemaBuilder
{
    public RevitSchemaBuilder(SchemaBuilder schemaBuilder)
    {
        SchemaBuilder = schemaBuilder;
        // Because of these defaults, a schema built without any access-level setter call is public
        // for both reading and writing; later setter calls override them.
        SchemaBuilder.SetReadAccessLevel(AccessLevel.Public);
        SchemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
    }

    private SchemaBuilder SchemaBuilder { get; }

    public IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel)
    {
        // The wrapped builder is updated in place, so earlier settings are kept.
        SchemaBuilder.SetReadAccessLevel(accessLevel.GetRevitAccessLevel());
        return this;
    }

    public IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel)
    {
        SchemaBuilder.SetWriteAccessLevel(accessLevel.GetRevitAccessLevel());
        return this;
    }

    public IRevitSchemaBuilder SetVendorId(string vendorId)
    {
        SchemaBuilder.SetVendorId(vendorId);
        return this;
    }

    public IRevitSchemaBuilder SetSchemaName(string schemaName)
    {
        SchemaBuilder.SetSchemaName(schemaName);
        return this;
    }

    public IRevitFieldBuilder AddSimpleField<T>(string fieldName)
    {
        // The field methods return the field wrapper, not this builder, so a fluent chain cannot
        // continue to the schema setters from here; T reaches the host as its runtime Type.
        return new RevitFieldBuilder(SchemaBuilder.AddSimpleField(fieldName, typeof(T)));
    }

    public IRevitFieldBuilder AddArrayField<T>(string fieldName)
    {
        return new RevitFieldBuilder(SchemaBuilder.AddArrayField(fieldName, typeof(T)));
    }

    public IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName)
    {
        return new RevitFieldBuilder(SchemaBuilder.AddMapField(fieldName, typeof(TKey), typeof(TValue)));
    }

    public IRevitFieldBuilder AddPositionField(string fieldName)
    {
        // Position fields store an XYZ tagged with the length spec, and rotation fields store a
        // double tagged with the angle spec, so the field method fixes the units.
        FieldBuilder fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(XYZ));
        fieldBuilder.SetSpec(SpecTypeId.Length);
        return new RevitFieldBuilder(fieldBuilder);
    }

    public IRevitFieldBuilder AddRotationField(string fieldName)
    {
        FieldBuilder fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(double));
        fieldBuilder.SetSpec(SpecTypeId.Angle);
        return new RevitFieldBuilder(fieldBuilder);
    }

    public IRevitSchema Finish()
    {
        return new RevitSchema(SchemaBuilder.Finish());
    }
}
