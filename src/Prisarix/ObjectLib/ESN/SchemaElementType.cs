/*
 * Three schema element kinds; Consumer, implicitly 0, is the default.
 */
namespace Prisarix.ObjectLib.ESN
{
    public enum SchemaElementType
    {
        Consumer,
        Automat,
        Box,
    }
}
