/*
 * Reports attribute notes that have no link to any object. Check loads the notes, then asks the
 * graph iterator for each note's linked node ids. A note whose data value is empty counts as a
 * success regardless of its links. A note with no linked ids is an error, and any other note is a
 * success.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib.Checks;

public sealed class ValidNoteLinkToObjectCheck : CaeBaseCheck
{
  private readonly IWoAttributeManager _woAttributeManager;

  public ValidNoteLinkToObjectCheck(IAcadNet net)
    : base(net)
  {
    Text = CaeProjectLocalizationDictionary.НаличиеСвязиВыноскиСОбъектом.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.ПроверкаНаличияСвязиВыноскиСОбъектом.GetLocalizedString();
    _woAttributeManager = CwPlatform.ResolveNotNull<IWoAttributeManager>();
  }

  protected override void Check()
  {
    AcadNet.LoadNotes();

    foreach (var note in AcadNet.GetNodes<IAcadAttributeNote>())
    {
      ProcessNote(note);
    }
  }

  private void ProcessNote(IAcadAttributeNote note)
  {
    AcadNet.WoHlGraphIterator.GetNodes(out var nodeIds, note.AcId);
    Guard.ThrowIf.Variable.IsNull(nodeIds);

    // The graph query and its null guard run before this exemption test, so they apply to exempted
    // notes too.
    if (IsNoteNeverLinkToObject(note.AcId))
    {
      CountSuccObject++;
      return;
    }

    if (nodeIds.Length == 0)
    {
      var error = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.ОтсутствуетСвязьВыноски_0_СОбъектом_ККоторомуСоздаваласьВыноска.GetLocalizedString(), note));
      error.AddErrorObj(note);

      ErrorList.Add(error);
      CountErrorObject++;
      return;
    }

    CountSuccObject++;
  }

  private bool IsNoteNeverLinkToObject(GlobalId id)
  {
    _woAttributeManager.GetNoteDataType(id, out var dataValue, out _);
    // Only the data value is used; a null or empty value exempts the note from needing a link.
    return string.IsNullOrEmpty(dataValue);
  }
}
