using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Each member's number matches its EnumValue text, "1" to "5", so the stored number and the
    /// shown label stay in step. Zero is not a defined member.
    /// </summary>
    public enum ScsTypeOfFireNotification
    {
        /// <summary>
        /// No fire notification is required; the zero value, so an unset field reads as this.
        /// </summary>
        NotRequired = 0,
        [EnumValue("1")]
        N1 = 1,
        [EnumValue("2")]
        N2 = 2,
        [EnumValue("3")]
        N3 = 3,
        [EnumValue("4")]
        N4 = 4,
        [EnumValue("5")]
        N5 = 5
    }
}
