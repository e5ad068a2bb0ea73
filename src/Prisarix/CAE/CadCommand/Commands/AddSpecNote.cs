/*
 * Runs a CAD command that lets the user pick one object in the current document and hands it to
 * the note service to create a specification note. The command checks the space first, then
 * prompts for a selection, and calls the note service only when a non-null id comes back.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AddSpecNote : ICadCommand
{
  private readonly IAcadArxService _acadArxService;
  private readonly Acad.Ifaces.ICaeErrorMessages _caeErrorMessages;
  private readonly Acad.IScaledSelectionService _scaledSelectionService;
  private readonly Acad.Ifaces.INoteService _noteService;

  public AddSpecNote(
    IAcadArxService acadArxService,
    Acad.Ifaces.ICaeErrorMessages caeErrorMessages,
    Acad.IScaledSelectionService scaledSelectionService,
    Acad.Ifaces.INoteService noteService)
  {
    // Each dependency is checked before any field is set, so a null argument throws before the
    // command is built.
    Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
    Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
    Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
    Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));

    _acadArxService = acadArxService;
    _caeErrorMessages = caeErrorMessages;
    _scaledSelectionService = scaledSelectionService;
    _noteService = noteService;
  }

  public string Group => "CWP_TOOLBAR_CMDS";

  public string Name => "CW_ADD_SPEC_NOTE";

  public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject;

  public void Invoke() {
    // Outside the required space the command reports the error through the error-message service
    // and never shows the selection prompt.
    if(!_acadArxService.isModalSpaceOfCurrentDoc()) {
      _caeErrorMessages.NotModalSpaceError();

      return;
    }

    var askPromt = $"\n{CaeProjectLocalizationDictionary.УкажитеОбъектДляСозданияВыноски.GetLocalizedString()}";
    var gid = _scaledSelectionService.SelectWo(askPromt);

    if(gid.IsNull) {
      return;
    }

    _noteService.OnSpecNote(new[] { gid }, null);
  }
}
