/*
 * Converts SpatialElementType values to their resource strings and back, so a string from
 * GetString maps back to the same value through GetTypeByString.
 */
using System;

namespace Prisarix.RBim.ProjectSettings.ExtractModelSetting
{
    public static class SpatialElementTypeUtils
    {
        public static string GetString(this SpatialElementType spatialElementType)
        {
            switch (spatialElementType)
            {
                case SpatialElementType.Room:
                    return Resources.Strings.Помещения;
                case SpatialElementType.Space:
                    return Resources.Strings.Пространства;
                default:
                    throw new ArgumentOutOfRangeException(nameof(SpatialElementType), spatialElementType,
                        Resources.Strings.НеизвестныйТипПространственногоЭлемента);
            }
        }

        public static SpatialElementType GetTypeByString(string spatialElement)
        {
            Guard.ThrowIf.Argument.IsNull(spatialElement, nameof(spatialElement));

            // string.Equals is an ordinal, case-sensitive comparison here, so only the exact
            // resource text matches. Any other text, including a change of casing, reaches the
            // throw below.
            if (spatialElement.Equals(Resources.Strings.Помещения))
                return SpatialElementType.Room;
            if (spatialElement.Equals(Resources.Strings.Пространства))
                return SpatialElementType.Space;

            throw new ArgumentOutOfRangeException(nameof(spatialElement), spatialElement,
                Resources.Strings.НеизвестныйТипПространственногоЭлемента);
        }
    }
}
