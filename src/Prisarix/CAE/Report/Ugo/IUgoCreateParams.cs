/*
 * Supplies float RelativeX and Scale values and builds display text from a note string.
 */
namespace Prisarix.CAE.Report.Ugo;

public interface IUgoCreateParams
{
	float RelativeX { get; }
	float Scale { get; }

	string GetUgoText(string ugoNote);
}
