/*
 * Lists the closed and opened states of a fixture, each paired with localized text by
 * EnumAttribute.
 */
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Состояния арматуры (закрыты - открыты)
    /// </summary>
    [EnumAttribute(
        FixtureState.Closed, PipingCommonLocalizationDictionary.Закрыто,
        FixtureState.Opened, PipingCommonLocalizationDictionary.Открыто)]
    public enum FixtureState
    {
        /// <summary>
        /// Zero, so an unset state reads as closed.
        /// </summary>
        Closed,
        Opened
    }
}
