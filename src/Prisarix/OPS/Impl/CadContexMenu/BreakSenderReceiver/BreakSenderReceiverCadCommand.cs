/*
 * Context-menu command that splits selected complexes. When invoked it asks the open service for
 * the current selection and calls ExplodeComplex on each selected object that is an IAcadComplex.
 * It leaves every other object untouched.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using System.Linq;

namespace Prisarix.OPS.Impl.CadContexMenu.BreakSenderReceiver;

[CadCommand]
public sealed class BreakSenderReceiverCadCommand : IBreakSenderReceiverCadCommand
{
    private readonly ICadOpenService _openService;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="openService">Сервис открытия объектов</param>
    public BreakSenderReceiverCadCommand(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

        _openService = openService;
    }

    /// <inheritdoc/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc/>
    public string Name => "BREAK_SENDER_RECEIVER";

    /// <inheritdoc/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CONTEXT_COMMAND;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        // A null selection from the service throws here. An empty one just makes the loop do
        // nothing.
        Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

        // OfType skips objects that are not complexes, as well as null entries.
        foreach (var complex in objects.OfType<IAcadComplex>())
        {
            complex.ExplodeComplex();
        }
    }
}
