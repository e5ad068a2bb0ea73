/*
 * When trace fire-proof mode is on, this check walks the drawing network's cable canals, the
 * fittings inside fitting containers, and the boxes. For each one it tests the bound fire-proof
 * cable system against the element's codes. Any item whose fire-proof mode is Nan is skipped
 * without being counted. A canal with no bound system is reported as an error, but a fitting or
 * box with no system is passed over silently. Every mismatch adds a CaeCheckErrorObj to the
 * inherited ErrorList and raises CountErrorObject, and every passing item raises CountSuccObject.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Функция проверки кодов огнестойких материалов
/// </summary>
internal sealed class OpsFireProofPartsCodeCheck : CaeBaseCheck
{
  #region Ctor

  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="net">AcadNet</param>
  public OpsFireProofPartsCodeCheck(IAcadNet net) : base(net)
  {
    Text = OpsCoreLocalizationDictionary.ОКЛ_Коды.GetLocalizedString();
    NameOfCheck = OpsCoreLocalizationDictionary.ОКЛ_Коды.GetLocalizedString();
  }
  #endregion // Ctor

  #region Other Methods

  /// <inheritdoc/>
  protected override void Check()
  {
    // When fire-proof tracing is off the check adds nothing, so both counters stay at whatever the
    // base class left them.
    if (!OpsBusBuilder.IsTraceFireProofMode)
    {
      return;
    }
    // Mount systems already checked in this run, so a system reached from more than one canal node
    // is checked and counted only once.
    var counted = new HashSet<DbCanalMountSystem>();

    // Разделы кабельных лотков
    foreach (var scsCanal in AcadNet.GetNodes<IScsCanal>())
    {
      // A null node throws instead of being skipped.
      Guard.ThrowIf.Variable.IsNull(scsCanal, "canal");
      var dbCanal = scsCanal.Db;
      // Canal nodes with no Db are skipped, and so are systems seen before.
      if (dbCanal is null || counted.Contains(dbCanal))
      {
        continue;
      }
      counted.Add(dbCanal);
      ProcessCanal(dbCanal);
    }

    // Кабельные соединения
    var fittingInteriors = AcadNet
      .GetNodes<IFittingContainerObject>();
    foreach (var fittingContainer in fittingInteriors)
    {
      Guard.ThrowIf.Variable.IsNull(fittingContainer, "fittingContainer");
      // Fittings are taken from each container's children, not from the network directly.
      var fittings = fittingContainer.GetChildren<IFittingDataObject>();
      foreach (var fitting in fittings)
      {
        ProcessFitting(fitting);
      }
    }

    // Коробки
    foreach (var opsStarBox in AcadNet.GetNodes<IOpsStarBox>())
    {
      Guard.ThrowIf.Variable.IsNull(opsStarBox, "opsStarBox");
      ProcessBox(opsStarBox);
    }
  }

  /// <summary>
  /// Алгоритм проверки изоляции соединений
  /// </summary>
  /// <param name="fitting">IFitting</param>
  private void ProcessFitting(IFittingDataObject fitting)
  {
    // Fittings without fire-proof elements are skipped before any type dispatch.
    if (!fitting.ContainsFireProofElements())
    {
      return;
    }

    // Групповое
    if (fitting is ScsGcFitting gcFitting)
    {
      ProcessGcFitting(gcFitting);
    }

    // Кабельное
    if (fitting is ScsCableFitting ccFitting)
    {
      ProcessCcFitting(ccFitting);
    }

    // Соединение
    if (fitting is ScsTubeFitting tbFitting)
    {
      ProcessTbFitting(tbFitting);
    }
  }

  /// <summary>
  /// Алгоритм проверки изоляции раздела кабелього лота
  /// </summary>
  /// <param name="dbCanal">IDbCanalMountSystem</param>
  private void ProcessCanal(DbCanalMountSystem dbCanal)
  {
    // Кабельный лоток
    if (dbCanal is DbCcMountSystem ccMountSystem)
    {
      CheckCableCanal(ccMountSystem);
    }

    // Полиэтиленновая труба
    if (dbCanal is DbTbMountSystem tbMountSystem)
    {
      CheckTubeCanal(tbMountSystem);
    }

    // Лоток с продольными перегородками
    if (dbCanal is DbGcMountSystem gcMountSystem)
    {
      // Each gutter is checked on its own, so one mount system can add several errors or
      // successes.
      foreach (var gutter in gcMountSystem.Gutters)
      {
        CheckGutterCanal(gcMountSystem, gutter);
      }
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости кабельного лотка
  /// </summary>
  /// <param name="ccMountSystem">DbCcMountSystem</param>
  private void CheckCableCanal(DbCcMountSystem ccMountSystem)
  {
    // Nan means fire-proof properties are off for this canal; it counts as neither success nor
    // error.
    if (ccMountSystem.FireProofMode == FireProofCableMode.Nan)
    {
      return;
    }

    // A canal in fire-proof mode with no bound system is itself an error, named only by the mount
    // system's DbName.
    if (ccMountSystem.FireProofCableSystem is null)
    {
      var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_НеЗаданаПривязкаОКЛ.GetLocalizedString();
      var errObj = new CaeCheckErrorObj(string.Format(errstr, ccMountSystem.DbName));
      ErrorList.Add(errObj);
      ++CountErrorObject;
      return;
    }
    else
    {
      // Compatibility is judged against the canal object. If CableCanal is null, the message gets
      // an empty string for its name.
      if (!ccMountSystem.FireProofCableSystem.IsCompatible(ccMountSystem.CableCanal))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Канал_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        var errObj = new CaeCheckErrorObj(string.Format(errstr, ccMountSystem.DbName, ccMountSystem.CableCanal?.DbName ?? string.Empty));
        ErrorList.Add(errObj);
        ++CountErrorObject;
        return;
      }
      // One success per mount system, reached only when the binding exists and is compatible.
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости трубы
  /// </summary>
  /// <param name="tbMountSystem">DbTbMountSystem</param>
  private void CheckTubeCanal(DbTbMountSystem tbMountSystem)
  {
    // This follows the same steps as CheckCableCanal, but tests the bound system against
    // TubeCanal.
    if (tbMountSystem.FireProofMode == FireProofCableMode.Nan)
    {
      return;
    }

    if (tbMountSystem.FireProofCableSystem is null)
    {
      var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_НеЗаданаПривязкаОКЛ.GetLocalizedString();
      var errObj = new CaeCheckErrorObj(string.Format(errstr, tbMountSystem.DbName));
      ErrorList.Add(errObj);
      ++CountErrorObject;
      return;
    }
    else
    {
      if (!tbMountSystem.FireProofCableSystem.IsCompatible(tbMountSystem.TubeCanal))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Канал_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        var errObj = new CaeCheckErrorObj(string.Format(errstr, tbMountSystem.DbName, tbMountSystem.TubeCanal?.DbName ?? string.Empty));
        ErrorList.Add(errObj);
        ++CountErrorObject;
        return;
      }
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости лотка с продольными перегородками
  /// </summary>
  /// <param name="gcMountSystem">Канал</param>
  /// <param name="gcSystemGutter">Лоток</param>
  private void CheckGutterCanal(DbGcMountSystem gcMountSystem, DbGcSystemGutter gcSystemGutter)
  {
    if (gcSystemGutter.FireProofMode == FireProofCableMode.Nan)
    {
      return;
    }

    // Here the mode and the binding are read from the gutter, not from the mount system.
    if (gcSystemGutter.FireProofCableSystem is null)
    {
      var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_НеЗаданаПривязкаОКЛ.GetLocalizedString();
      // The label has the form "mount DbName : gutter Text", so the message can tell apart gutters
      // of one mount system.
      var str = gcMountSystem.DbName + " : " + gcSystemGutter.Text;
      var errObj = new CaeCheckErrorObj(string.Format(errstr, str));
      ErrorList.Add(errObj);
      ++CountErrorObject;
      return;
    }
    else
    {
      if (!gcSystemGutter.FireProofCableSystem.IsCompatible(gcSystemGutter.Gutter))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Канал_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        var str = gcMountSystem.DbName + " : " + gcSystemGutter.Text;
        var errObj = new CaeCheckErrorObj(string.Format(errstr, str, gcSystemGutter.Gutter?.DbName ?? string.Empty));
        ErrorList.Add(errObj);
        ++CountErrorObject;
        return;
      }
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости модуля соединения трубопровода
  /// </summary>
  /// <param name="tbFitting">IScsTubeFitting</param>
  private void ProcessTbFitting(ScsTubeFitting tbFitting)
  {
    var mountSys = tbFitting.MountSystem;
    // The three early returns (no mount system, mode Nan, no bound system) add no error and no
    // success, unlike the canal checks.
    if (mountSys is null)
    {
      return;
    }

    if (mountSys.FireProofMode == FireProofCableMode.Nan)
    {
      return;
    }

    var system = mountSys.FireProofCableSystem;
    if (system is null)
    {
      return;
    }

    // Only interior objects of type ScsTubeFitting are compared; other interior objects are
    // neither errors nor successes.
    foreach (var dbElement in tbFitting.GetDbObjects(InteriorComponentsEvaluation.Occuracy1))
    {
      if (dbElement is not ScsTubeFitting fitting)
      {
        continue;
      }

      // Compatibility is tested on the element's DbDocument; a missing Db is tested as an empty
      // string.
      if (!system.IsCompatibleElement(fitting.Db?.DbDocument ?? string.Empty))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Элемент_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        var errObj = new CaeCheckErrorObj(string.Format(errstr, mountSys.DbName, fitting.Db?.DbName ?? string.Empty));
        // The error is attached to the outer fitting being processed, not to the inner element
        // that failed.
        errObj.AddErrorObj(tbFitting);
        ErrorList.Add(errObj);
        ++CountErrorObject;
        // The loop continues, so each matching inner element adds its own error or success; one
        // fitting can raise either counter several times.
        continue;
      }
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости модуля соединения кабеля
  /// </summary>
  /// <param name="ccFitting">IScsCableFitting</param>
  private void ProcessCcFitting(ScsCableFitting ccFitting)
  {
    // This follows the same steps as ProcessTbFitting, but only inner ScsCableFitting objects are
    // compared.
    var mountSys = ccFitting.MountSystem; 
    if (mountSys is null)
    {
      return;
    }

    if (mountSys.FireProofMode == FireProofCableMode.Nan)
    {
      return;
    }

    var system = mountSys.FireProofCableSystem;
    if (system is null)
    {
      return;
    }

    foreach (var dbElement in ccFitting.GetDbObjects(InteriorComponentsEvaluation.Occuracy1))
    {
      if (dbElement is not ScsCableFitting fitting)
      {
        continue;
      }

      if (!system.IsCompatibleElement(fitting.Db?.DbDocument ?? string.Empty))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Элемент_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        var errObj = new CaeCheckErrorObj(string.Format(errstr, mountSys.DbName, fitting.Db?.DbName ?? string.Empty));
        errObj.AddErrorObj(ccFitting);
        ErrorList.Add(errObj);
        ++CountErrorObject;
        continue;
      }
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости :
  /// - ОПС : Коробки. 
  /// </summary>
  /// <param name="opsStarBox">IOpsStarBox</param>
  private void ProcessBox(IOpsStarBox opsStarBox)
  {
    var mountSys = opsStarBox.MountSystem;
    if (mountSys is null)
    {
      return;
    }

    // Огнестойкие свойства отключены
    var fireProof = opsStarBox.MountSystem!.FireProofCableMode;
    if (fireProof == FireProofCableMode.Nan)
    {
      return;
    }

    // Кабельные системы
    FireProofCableSystem? system = null;

    // Кабельный лоток
    if (mountSys is DbCcMountSystem ccMountSystem)
    {
      system = ccMountSystem.FireProofCableSystem;
    }

    // Полиэтиленновая труба
    if (mountSys is DbTbMountSystem tbMountSystem)
    {
      system = tbMountSystem.FireProofCableSystem;
    }

    // Лоток с продольными перегородками
    if (mountSys is DbGcMountSystem gcMountSystem)
    {
      // For gutter systems the first gutter with a non-null FireProofCableSystemProp supplies the
      // system. The gutter's own fire-proof mode is not consulted here.
      var gutter = gcMountSystem.Gutters.FirstOrDefault(gutter => gutter.FireProofCableSystemProp is not null);
      if (gutter is not null)
      {
        system = gutter.FireProofCableSystemProp;
      }
    }

    // Without a system the box counts as neither error nor success.
    if (system is null)
    {
      return;
    }

    // Each box that gets this far raises exactly one counter. The test uses the box's DbDocument,
    // or an empty string when Db is null.
    if (!system.IsCompatibleBox(opsStarBox.Db?.DbDocument ?? string.Empty))
    {
      var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Коробка_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
      var errObj = new CaeCheckErrorObj(string.Format(errstr, mountSys.DbName, opsStarBox.Db?.DbName ?? string.Empty));
      errObj.AddErrorObj(opsStarBox);
      ErrorList.Add(errObj);
      ++CountErrorObject;
    }
    else
    {
      ++CountSuccObject;
    }
  }

  /// <summary>
  /// Метод проверки огнестойкости лоток с продольными перегородками
  /// </summary>
  /// <param name="gcFitting">IFitting</param>
  void ProcessGcFitting(ScsGcFitting gcFitting)
  {
    var mount = gcFitting.MountSystem;
    // The gutter is found by matching its Label to the fitting's GutterLabel. A null mount system
    // or a label with no match ends the check silently.
    var gutter = mount?.Gutters.FirstOrDefault(gutter => gutter.Label == gcFitting.GutterLabel);
    if (gutter == null)
    {
      return;
    }

    // Огнестойкие свойства отключены
    var fireProof = gutter.FireProofMode;
    // The gutter's own mode decides, not the mount system's.
    if (fireProof == FireProofCableMode.Nan)
    {
      return;
    }

    // Кабельная система
    var system = gutter.FireProofCableSystem;
    if (system is null)
    {
      return;
    }

    // Проверка
    foreach (var dbElement in gcFitting.GetDbObjects(InteriorComponentsEvaluation.Occuracy1))
    {
      if (dbElement is not ScsGcFitting fitting)
      {
        continue;
      }

      if (!system.IsCompatibleElement(fitting.Db?.DbDocument ?? string.Empty))
      {
        var errstr = OpsCoreLocalizationDictionary.КабельнаяСистема_0_Элемент_1_НеПодходитПоКодамОКЛ.GetLocalizedString();
        // Mount is non-null here because a gutter was found through it. The label has the form
        // "mount DbName : gutter Text".
        var str = mount?.DbName + " : " + gutter.Text;
        var errObj = new CaeCheckErrorObj(string.Format(errstr, str, fitting.Db?.DbName ?? string.Empty));
        errObj.AddErrorObj(gcFitting);
        ErrorList.Add(errObj);
        ++CountErrorObject;
        continue;
      }
      ++CountSuccObject;
    }
  }
  #endregion // Other Methods
}
