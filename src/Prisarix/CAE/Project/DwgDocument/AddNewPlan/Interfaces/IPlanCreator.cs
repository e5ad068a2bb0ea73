/*
 * Declares creation of a plan IDocument from a name, template path and two scale values.
 */
namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

using Prisarix.Studio.Solution;

internal interface IPlanCreator
{
	IDocument CreatePlan(
		string planName,
		string planTemplate,
		double acadScale,
		double paperScale);
}
