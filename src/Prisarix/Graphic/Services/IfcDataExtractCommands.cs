/*
 * String names for the two IFC extraction commands: spaces and model geometry.
 */
namespace Prisarix.Graphic.Services
{
    public static class IfcDataExtractCommands
    {
        public const string ExtractSpaces = "ExtractSpaces";
        public const string ExtractModelGeometry = "ExtractModelGeometry";
    }
}
