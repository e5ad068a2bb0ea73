/*
 * Exposes a plan's AcadScale and PaperScale as doubles that callers can both read and set.
 */
namespace Prisarix.CAE.Project.DwgDocument;

public interface IPlan
{
	double AcadScale { get; set; }
	double PaperScale { get; set; }
}
