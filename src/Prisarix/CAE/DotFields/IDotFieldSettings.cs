/*
 * Grid step counts and step sizes along X and Y for a dot field.
 */
namespace Prisarix.CAE.DotFields;

public interface IDotFieldSettings
{
    int NStepX { get; }
    int NStepY { get; }
    double StepX { get; }
    double StepY { get; }
}
