#if DEBUG
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

[Component(AutoActivate = true)]
internal sealed class AcadNetReferenceTracker
{
	private readonly IDialogStack _dialogStack;
	public static AcadNetReferenceTracker Instance;

	public AcadNetReferenceTracker(IDialogStack dialogStack)
	{
		Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
		_dialogStack = dialogStack;

		DiagnosticsService.CustomTypesRefs.Add(typeof(AcadNet));

		Instance = this;
	}
}
#endif
