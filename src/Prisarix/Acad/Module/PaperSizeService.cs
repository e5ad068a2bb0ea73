/*
 * Converts a size to paper units by multiplying it by the scale of the given paper; for example,
 * 10 with a paper scale of 0.5 gives 5.
 */
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
internal class PaperSizeService :
	IPaperSizeService
{
	private readonly ICadDocumentScale _documentScale;

	public PaperSizeService(ICadDocumentScale documentScale)
	{
		_documentScale = documentScale;
	}

	public double GetPaperSize(double size, int paperId)
	{
		return size * _documentScale.GetPaperScale(paperId);
	}
}
