/*
 * Two spatial element kinds, with Room as the zero value.
 */
namespace Prisarix.RBim.ProjectSettings.ExtractModelSetting
{
    public enum SpatialElementType
    {
        Room,
        Space
    }
}
