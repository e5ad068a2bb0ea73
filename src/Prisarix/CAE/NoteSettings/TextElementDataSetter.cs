/*
 * Default-data setter for AcadTextElement: it applies the note layer service's default layer rule
 * and then the note layer, both addressed by the element's Net and AcId.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Module;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.CAE.NoteSettings
{
	[Component]
	internal class TextElementDataSetter : IDefaultDataSetterT<AcadTextElement>
	{
		public TextElementDataSetter(INoteLayerService noteLayerService)
		{
			Guard.ThrowIf.Argument.IsNull(noteLayerService, nameof(noteLayerService));
			_noteLayerService = noteLayerService;
		}

		public void SetupObject(AcadTextElement objToSetup)
		{
			// A null element throws here, before either service call.
			Guard.ThrowIf.Argument.IsNull(objToSetup, nameof(objToSetup));

			// Устанавливает слой из коллекции по умолчанию
			_noteLayerService.SetDefaultLayerRule(objToSetup.Net, objToSetup.AcId);
			_noteLayerService.SetNoteLayer(objToSetup.Net, objToSetup.AcId);
		}

		private readonly INoteLayerService _noteLayerService;
	}
}
