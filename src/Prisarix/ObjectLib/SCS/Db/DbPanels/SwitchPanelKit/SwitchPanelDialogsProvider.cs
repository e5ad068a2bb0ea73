using Microsoft.VisualBasic;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
User-facing dialogs for switch panel kit module placement.
Owns message boxes, range parsing, and replace-confirmation prompts; the placer
owns insertion policy and delegates every modal to this provider.
*/
internal static class SwitchPanelDialogsProvider
{
   // Shown when the user-entered slot range cannot accommodate the module
   public static void ModulesRangeInsertionFailed()
   {
      // Information icon, not an error icon, because the failure comes from user input.
      var box = CwPlatform.ResolveNotNull<IMessageBox>();
      box.Show(PlatformLocalizationDictionary.Ошибка_добавления_модулей, PlatformLocalizationDictionary.Внимание,
         MessageBoxButton.OK, MessageBoxImage.Information);
   }

   // Shown when a single module could not be placed at the chosen slot index
   public static void ModuleInsertionFailed(int insertIndex)
   {
      var box = CwPlatform.ResolveNotNull<IMessageBox>();
      // insertIndex is the 1-based slot number, so the message matches what the user typed.
      box.Show(string.Format(PlatformLocalizationDictionary.Невозможно_добавить_модуль_в_позицию.GetLocalizedString(), insertIndex),
         PlatformLocalizationDictionary.Внимание, MessageBoxButton.OK, MessageBoxImage.Information);
   }

   // Prompts for a single slot number or an inclusive range; returns null on cancel or invalid input
   public static SlotRange? AskToEnterSlotRange(int maxSlots)
   {
      // The prompt format receives maxSlots, so the text can show the upper bound.
      var prompt = string.Format(PlatformLocalizationDictionary.Укажите_номер_позиции_или_диапазон_позиций_для_добавления.GetLocalizedString(), maxSlots);
      var text = Interaction.InputBox(prompt, PlatformLocalizationDictionary.Ввод.GetLocalizedString(),
         PlatformLocalizationDictionary.Например_1_5.GetLocalizedString());

      // Cancel and blank input both return null here, so the caller cannot tell them apart.
      if (string.IsNullOrWhiteSpace(text))
         return null;

      // Spaces are stripped first, so "1 - 5" parses the same as "1-5".
      text = text.Replace(" ", "");
      // A plain number is tried before splitting. "-3" parses here as a negative single and is
      // rejected by the bounds check.
      if (int.TryParse(text, out var single))
      {
         if (single < 1 || single > maxSlots)
            return null;

         return SlotRange.Single(single);
      }

      // Exactly one dash is required. "1-2-3" gives three parts and is rejected.
      var parts = text.Split('-');
      if (parts.Length != 2)
         return null;

      // An empty side fails TryParse, as in "3-" or "-3-5".
      if (!int.TryParse(parts[0], out var start))
         return null;

      if (!int.TryParse(parts[1], out var end))
         return null;

      // A reversed range such as "5-1" is rejected, not swapped.
      if (start < 1 || end < 1 || start > maxSlots || end > maxSlots || end < start)
         return null;

      return new SlotRange(start, end);
   }

   // Yes/No prompt before replacing modules occupying the target range
   public static bool AskToReplaceExisting()
   {
      var box = CwPlatform.ResolveNotNull<IMessageBox>();
      // Anything other than Yes, including closing the box, counts as refusal.
      return box.Show(PlatformLocalizationDictionary.Вы_хотите_заменить_существующие_модули_на_новые,
         PlatformLocalizationDictionary.Внимание, MessageBoxButton.YesNo, MessageBoxImage.Question) == DialogResult.Yes;
   }

   // Yes/No prompt before clearing all modules from the kit
   public static bool AskToClearKit()
   {
      var box = CwPlatform.ResolveNotNull<IMessageBox>();
      return box.Show(PlatformLocalizationDictionary.Вы_действительно_желаете_очистить_комплект,
         PlatformLocalizationDictionary.Очистка, MessageBoxButton.YesNo, MessageBoxImage.Question) == DialogResult.Yes;
   }
}
