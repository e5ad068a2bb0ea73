using System.Windows;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;

namespace Prisarix.Wpf.Diagnostics
{
	/// <summary>
	/// The warning that the program's memory is running out, with the choice to send the developers
	/// the stack of the last commands.
	/// </summary>
	public class UserWarningOutOfMemoryForm : UserWarningOutOfMemory3G
	{
		public UserWarningOutOfMemoryForm()
		{
			Title = PlatformLocalizationDictionary.Внимание.GetLocalizedString();
			Message = PlatformUILocalizationDictionary.ЗаканчиваетсяОбъемДоступнойПамятиПриложения_РекомендуемСохранитьПроектИПерезапуститьПрограмму_.GetLocalizedString().Trim();
			CheckboxText = PlatformUILocalizationDictionary.ОтправитьРазработчикамСтэкКоманд.GetLocalizedString();
		}

		/// <summary>
		/// Whether the user chose to send the command stack.
		/// </summary>
		public bool SendStack => CheckBoxChecked;
	}
}
