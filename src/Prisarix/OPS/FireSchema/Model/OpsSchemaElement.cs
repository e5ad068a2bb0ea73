/*
 * Base for schema nodes; SchemaId stays -1 until the factory assigns one.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    public class OpsSchemaElement
    {
        public int SchemaId { get; set; } = -1;
    }
}
