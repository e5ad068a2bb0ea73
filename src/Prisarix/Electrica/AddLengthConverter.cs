/*
 * Supplies, through the NullToStringBaseConverter base, the localized text that stands in for an
 * additional length that has not been set.
 */
namespace Prisarix.Electrica
{
   using Prisarix.CAE.Module;

   public class AddLengthConverter: NullToStringBaseConverter
   {
      public override string          StringValue => Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary>(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.AddLengthNotSet);
   }
}
