using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Utils;

namespace Prisarix.Wpf.Diagnostics
{
	/// <summary>
	/// <see cref="IDiagnosticsService"/>.
	/// </summary>
	[Component]
	internal class DiagnosticsManager : IDiagnosticsService
	{
		private readonly IDialogStack _dialogStack;

		public DiagnosticsManager(IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_dialogStack = dialogStack;
		}

		/// <summary>
		/// Отобразить форму.
		/// </summary>
		public void Show()
		{
			// Opens modally with ShowDialog directly, not through the dialog stack owner that the
			// warnings use.
			new DiagnosticsForm().ShowDialog();
		}

		/// <summary>
		/// Показывает предупреждение пользователю о том, что заканчивается доступный объем памяти
		/// для работы приложения
		/// </summary>
		/// <returns>Отправляет ли пользователь стек</returns>
		public bool ShowMemoryWarning()
		{
			var warning = new UserWarningOutOfMemoryForm();
			warning.ShowDialogOnOwner(_dialogStack);
			// Read after the modal dialog has closed, so it holds the user's final choice.
			return warning.SendStack;
		}

		/// <summary>
		/// Показывает предупреждение пользователю о том, что на 32-битной ОС для процесса доступно только 2Гб
		/// оперативной памяти
		/// </summary>		
		public bool ShowMemoryWarning3G()
		{
			// The message is three localized paragraphs separated by blank lines. This method
			// always returns true, whatever the user does in the dialog.
			var warning = new UserWarningOutOfMemory3G
			{
				Message = PlatformUILocalizationDictionary.ЗаканчиваетсяДоступныйОбъемПамятиДляПриложения_РекомендуемСохранитьПроектИПерезапуститьПриложение_.GetLocalizedString() + "\n\n"
			};
			warning.Message += PlatformUILocalizationDictionary.Используется32_разряднаяОперационнаяСистемаБезВключеннойПоддержкиРасширенияОперативнойПамятиПриложенияДо3Гб.GetLocalizedString() + "\n\n";
			warning.Message += PlatformUILocalizationDictionary.РекомендуемВключитьПоддержкуРасширенияДоступнойОперативнойПамяти_.GetLocalizedString();
			warning.ShowDialogOnOwner(_dialogStack);
			return true;
		}

		/// <summary>
		/// Показывает предупреждение пользователю о том, что не нужно считать память после его отказа
		/// </summary>
		public bool Show3GbFlagWarning()
		{
			var warning = new UserWarningOutOfMemory3G
			{
				Message = PlatformUILocalizationDictionary.Используется32_разряднаяОперационнаяСистемаБезВключеннойПоддержкиРасширенияОперативнойПамятиПриложенияДо3Гб.GetLocalizedString() + "\n\n",
				CheckboxText = PlatformUILocalizationDictionary.НеПоказыватьБольше.GetLocalizedString(),
				Title = LocalizationManager.Localize(PlatformLocalizationDictionary.Внимание)
			};
			warning.Message += PlatformUILocalizationDictionary.РекомендуемВключитьПоддержкуРасширенияДоступнойОперативнойПамяти_.GetLocalizedString();
			warning.ShowDialogOnOwner(_dialogStack);
			// True when the "do not show again" box was checked, so the caller can stop showing
			// this warning.
			return warning.CheckBoxChecked;
		}
	}
}
