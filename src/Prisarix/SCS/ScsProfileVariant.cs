namespace Prisarix.SCS
{
    /// <summary>
    /// The wiring variant a phone cross profile belongs to; a cross fills its panels and workplace
    /// ports variant by variant.
    /// </summary>
    public enum ScsProfileVariant
    {
        VARIANT_1
    }
}
