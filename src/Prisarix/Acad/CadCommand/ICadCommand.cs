/*
 * Describes a command by group, name and run kind, with Invoke running it.
 */
namespace Prisarix.Acad.CadCommand;

public interface ICadCommand
{
    string Group { get; }
    string Name { get; }
    CadCommandTypeEnum Type { get; }
    void Invoke();
}
