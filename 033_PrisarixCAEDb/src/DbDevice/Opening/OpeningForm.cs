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
    }
}
