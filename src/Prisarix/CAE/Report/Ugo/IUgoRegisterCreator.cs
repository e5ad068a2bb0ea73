/*
 * Creates a document from a Prisarix.CAE.UgoList object through the single CreateDoc method.
 */
namespace Prisarix.CAE.Report.Ugo;

public interface IUgoRegisterCreator
{
	void CreateDoc(Prisarix.CAE.UgoList documentObject);
}
