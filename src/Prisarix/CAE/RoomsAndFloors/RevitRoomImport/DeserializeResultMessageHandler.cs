/*
 * Turns a failed model deserialization into feedback for the user. Each of the three known read
 * failures shows its own localized message box under a shared read-error title. An unknown error
 * is only logged, and Ok or FileNotFound produce nothing.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport
{
	public static class DeserializeResultMessageHandler
	{
		public static void ShowErrorMessage(IMessageBox messageBox, DeserializeVersionModelResult<SerializableModel> result)
		{
			Guard.ThrowIf.Argument.IsNull(result, nameof(result));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

			switch (result.Status)
			{
				case DeserializeResultStatus.FileDoesntContainNeededData:
					messageBox.Show(CaeProjectLocalizationDictionary.ФайлНеСодержитНеобходимыхДанных, CaeProjectLocalizationDictionary.ОшибкаЧтенияДанных);
					break;
				case DeserializeResultStatus.TryToOpenFileOfNewVersion:
					messageBox.Show(CaeProjectLocalizationDictionary.ОткрытиеФайлаНовойВерсии, CaeProjectLocalizationDictionary.ОшибкаЧтенияДанных);
					break;
				case DeserializeResultStatus.WrongDataReading:
					messageBox.Show(CaeProjectLocalizationDictionary.ЧтениеДанныхНеверныеДанные, CaeProjectLocalizationDictionary.ОшибкаЧтенияДанных);
					break;
				// Nothing is shown to the user for an unknown error; only the attached exception
				// goes to the log.
				case DeserializeResultStatus.UnknownError:
					ExceptionLogger.Log(result.Exception);
					break;
				case DeserializeResultStatus.Ok:
				case DeserializeResultStatus.FileNotFound:
					break;
				// Any status not listed above throws, so a new enum member needs its own case
				// here.
				default:
					throw new ArgumentOutOfRangeException(result.Status.ToString());
			}
		}
	}
}
