/*
 * Adapts Revit's extensible-storage SchemaBuilder to a fluent interface. Field adders return a
 * RevitFieldBuilder around the Revit field builder, and Finish turns the built schema into a
 * RevitSchema. Position and rotation fields are shortcuts that fix both the value type and the
 * unit type.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Each fluent setter updates the wrapped builder and returns this adapter; the constructor
    /// sets read and write access to Public once, and later chosen levels are kept.
    /// </summary>
    internal sealed class RevitSchemaBuilder : IRevitSchemaBuilder
    {
        public RevitSchemaBuilder(SchemaBuilder schemaBuilder)
        {
            SchemaBuilder = schemaBuilder;
            // Defaults both access levels to Public when the wrapper is built.
            SchemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            SchemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
        }

        /// <summary>
        /// Every setter and field adder changes this same builder, so all calls add up until Finish
        /// is called.
        /// </summary>
        private SchemaBuilder SchemaBuilder { get; }

        /// <inheritdoc />
        public IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel)
        {
            // The platform-neutral level is translated by the GetRevitAccessLevel extension before
            // it reaches Revit.
            SchemaBuilder.SetReadAccessLevel(accessLevel.GetRevitAccessLevel());
            // Returning the adapter lets calls chain, for example
            // SetVendorId(v).SetSchemaName(n).Finish().
            return this;
        }

        /// <inheritdoc />
        public IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel)
        {
            SchemaBuilder.SetWriteAccessLevel(accessLevel.GetRevitAccessLevel());
            return this;
        }

        /// <inheritdoc />
        public IRevitSchemaBuilder SetVendorId(string vendorId)
        {
            SchemaBuilder.SetVendorId(vendorId);
            return this;
        }

        /// <inheritdoc />
        public IRevitSchemaBuilder SetSchemaName(string schemaName)
        {
            SchemaBuilder.SetSchemaName(schemaName);
            return this;
        }

        /// <inheritdoc />
        public IRevitFieldBuilder AddSimpleField<T>(string fieldName) => new RevitFieldBuilder(
            SchemaBuilder.AddSimpleField(fieldName, typeof(T)));

        /// <inheritdoc />
        public IRevitFieldBuilder AddArrayField<T>(string fieldName) =>
            new RevitFieldBuilder(SchemaBuilder.AddArrayField(fieldName, typeof(T)));

        /// <inheritdoc />
        public IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName) =>
            new RevitFieldBuilder(SchemaBuilder.AddMapField(fieldName, typeof(TKey), typeof(TValue)));

        /// <inheritdoc />
        public IRevitFieldBuilder AddPositionField(string fieldName)
        {
            // A position is stored as a simple XYZ field. Extensible storage expects a unit type
            // on XYZ and double fields, so length is set here.
            var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(XYZ));
            fieldBuilder.SetUnitType(UnitType.UT_Length);
            // The Revit field builder is wrapped only after the unit is set, so callers get a
            // field that is already configured.
            return new RevitFieldBuilder(fieldBuilder);
        }

        /// <inheritdoc />
        public IRevitFieldBuilder AddRotationField(string fieldName)
        {
            // A rotation is stored as a double with the angle unit type, in the same pattern as
            // the position field.
            var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(double));
            fieldBuilder.SetUnitType(UnitType.UT_Angle);
            return new RevitFieldBuilder(fieldBuilder);
        }

        /// <inheritdoc />
        public IRevitSchema Finish() => new RevitSchema(SchemaBuilder.Finish());
    }
}
