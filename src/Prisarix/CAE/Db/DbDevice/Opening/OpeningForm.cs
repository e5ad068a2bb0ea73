using Prisarix.CAE.Model.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.DbDevice.Opening
{
    /// <summary>
    /// EnumAttribute pairs each member with its localization key for display.
    /// </summary>
    [EnumAttribute(OpeningForm.Circle, CaeModelLocalizationDictionary.CircleOpening,
        OpeningForm.Rectangle, CaeModelLocalizationDictionary.RectangOpening)]
    public enum OpeningForm
    {
        Circle,
        Rectangle,

        /// <summary>
        /// An opening made by a penetration kit (sleeve): sized along the wall by its depth. The catalogue
        /// editor offers only the two forms above.
        /// </summary>
        Kit,

        // Other names the callers give to the same forms.
        Round = Circle,
        Circular = Circle,
        Rectangular = Rectangle,
    }
}
