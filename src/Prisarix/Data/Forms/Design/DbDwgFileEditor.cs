/*
 * Edits a DWG file property by letting the user choose a .dwg file on disk and returning its
 * bytes. EditValue calls ChoseDwg, and when that returns nothing it falls back to the file already
 * stored on the DbDwgFiles object behind the property, or to null. ChoseDwg shows an open-file
 * dialog on the platform dialog stack. It returns null for a missing file or an empty one, and on
 * any exception it shows a localized error box and returns null.
 */
using JetBrains.Annotations;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using static Prisarix.Data.Localization.DataBaseLocalizationDictionary;

namespace Prisarix.Data.Forms.Design;

/// <summary>
/// Объект, который редактирует свойство DbDwgFile с типом файла Dwg
/// </summary>
public sealed class DbDwgFileEditor : IModalEditor
{
  /// <param name="customTypeDescriptor">ICustomTypeDescriptor</param>
  /// <param name="propertyDescriptor">PropertyDescriptor</param>
  /// <param name="value">object</param>
  /// <returns>byte[]</returns>
  public object? EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object? value)
  {
    var ret = ChoseDwg(out _);

    // The fallback keeps the stored bytes when the dialog is cancelled or fails, so the property
    // is not cleared; it yields null only when the owner is not a ReflectionDataObject wrapping
    // DbDwgFiles.
    return ret != null ? (object?)ret : (customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as ReflectionDataObject)?.Object is DbDwgFiles files ? files.DwgFile : (object?)null;
  }

  /// <summary>
  ///   Choses the dwg.
  /// </summary>
  /// <param name="fileName">Name of the file.</param>
  /// <returns></returns>
  [CanBeNull]
  internal static byte[]? ChoseDwg(out string fileName)
  {
    // Assigned first so the out parameter is set even when an exception is thrown before the
    // dialog returns.
    fileName = string.Empty;

    try
    {
      var dialog = new OpenFileDialog { Filter = @"DWG Files (*.dwg)|*dwg" };
      dialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
      fileName = dialog.FileName;

      // A cancelled dialog leaves FileName empty, and File.Exists reports false for it, so
      // cancelling returns null.
      if (!File.Exists(fileName))
        return null;

      var arr = File.ReadAllBytes(fileName);
      // A zero-length file counts as no choice, which lets EditValue fall back to the stored file.
      return arr.Length > 0 ? arr : null;
    }
    catch (System.Exception)
    {
      CwPlatform.ResolveNotNull<IMessageBox>().Show(DataBaseLocalizationDictionary.НеУдалосьОткрытьDwgФайл_.GetLocalizedString(), PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    return null;
  }
}
