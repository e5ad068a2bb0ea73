/*
 * Groups two checks under one parent that performs no check of its own. The note pattern check and
 * the note link check are registered as its children.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.ChecksLib.Checks;

public sealed class DesignElementChecks : CaeBaseCheck
{
  public DesignElementChecks(Acad.IAcadNet net)
    : base(net)
  {
    Guard.ThrowIf.Argument.IsNull(net);
    Text = CaeProjectLocalizationDictionary.ПроверкиЭлементовОформления.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.ПроверкиЭлементовОформления.GetLocalizedString();
    AddChildCheck(new ValidNotePatternCheck(net));
    AddChildCheck(new ValidNoteLinkToObjectCheck(net));
  }
}
