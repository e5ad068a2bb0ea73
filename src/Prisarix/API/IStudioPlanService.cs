// ReSharper disable CheckNamespace
namespace Prisarix.API;

/// <summary>
/// Two plan operations that each take a plan name and return a bool result.
/// </summary>
public interface IStudioPlanService
{
    bool CreatePlan(string planName);

    bool OpenPlan(string name);
}
