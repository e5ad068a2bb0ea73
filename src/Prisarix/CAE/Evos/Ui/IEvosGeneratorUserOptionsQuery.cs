/*
 * Asks the user for generator options and exposes the chosen file path.
 */
namespace Prisarix.CAE.Evos.Ui;

public interface IEvosGeneratorUserOptionsQuery
{
    bool QueryOptions();
    string FilePath { get; }
}
