/*
 * Lists the four choke positions: left, right, bottom and top. The Enum attribute pairs each
 * member with a localization entry, drawn from two different dictionaries.
 */
using Prisarix.Heating.DB.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using System;

namespace Prisarix.Heating.Nets.Radiators {
    [Enum(
        ChokeType.Left, PlatformLocalizationDictionary._Левый,
        ChokeType.Right,PlatformLocalizationDictionary._Правый,
        ChokeType.Bottom,HtDbLocalizationDictionary._Нижний,
        ChokeType.Top,HtDbLocalizationDictionary._Верхний)]
    public enum ChokeType {
        Left,
        Right,
        Bottom,
        Top
    }
}
