/*
 * Extends the WPF ICommand contract with a parameterless Invalidate method for callers to invoke.
 */
using System.Windows.Input;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

public interface ICreatePlanCommand : ICommand
{
	void Invalidate();
}
