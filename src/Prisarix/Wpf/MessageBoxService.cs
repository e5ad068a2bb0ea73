/*
 * Shows message boxes through the WPF MessageBox, converting between the platform's own button,
 * icon and result enums and the WPF ones. Every Show overload first checks CwPlatform.Silent, and
 * when it is set returns OK without showing anything. Otherwise the text and caption go through
 * LocalizationManager.Localize, the enums are mapped by the private Convert overloads, and the WPF
 * result is mapped back. Any enum value without a mapping throws ArgumentOutOfRangeException.
 */
using System;
using System.Windows;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Wpf;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = Prisarix.Platform.PlatformIfaces.MessageBoxButton;
using MessageBoxImage = Prisarix.Platform.PlatformIfaces.MessageBoxImage;
using DialogResult = Prisarix.Platform.PlatformIfaces.DialogResult;

namespace Prisarix.Wpf;

[Component]
public sealed class MessageBoxService : IMessageBox {
  #region Implementation of IMessageBox

  public DialogResult Show(object text) {
    if (CwPlatform.Silent)
      return DialogResult.OK;

    return Convert(MessageBox.Show(LocalizationManager.Localize(text)));
  }

  public DialogResult Show(object text, object caption) {
    if (CwPlatform.Silent)
      return DialogResult.OK;

    return Convert(MessageBox.Show(LocalizationManager.Localize(text), LocalizationManager.Localize(caption)));
  }

  /// <summary>
  /// In silent mode the answer is OK whatever buttons were asked for, so a YesNo question returns
  /// OK rather than Yes or No.
  /// </summary>
  public DialogResult Show(object text, object caption, MessageBoxButton buttons) {
    if (CwPlatform.Silent)
      return DialogResult.OK;

    return Convert(MessageBox.Show(
      LocalizationManager.Localize(text),
      LocalizationManager.Localize(caption),
      Convert(buttons)));
  }

  public DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon) {
    if (CwPlatform.Silent)
      return DialogResult.OK;

    return Convert(MessageBox.Show(
      LocalizationManager.Localize(text),
      LocalizationManager.Localize(caption),
      Convert(buttons),
      Convert(icon)));
  }

  /// <summary>
  /// defBtn is converted to a MessageBoxResult, which WPF uses as the preselected button.
  /// </summary>
  public DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon, DialogResult defBtn) {
    if (CwPlatform.Silent)
      return DialogResult.OK;

    return Convert(MessageBox.Show(
      LocalizationManager.Localize(text),
      LocalizationManager.Localize(caption),
      Convert(buttons),
      Convert(icon),
      Convert(defBtn)));
  }

  #endregion

  #region Methods

  /// <summary>
  /// Only Cancel, No, None, OK and Yes are mapped, so any other DialogResult passed as defBtn
  /// throws before the box appears.
  /// </summary>
  private MessageBoxResult Convert(DialogResult value) => value switch {
    DialogResult.Cancel => MessageBoxResult.Cancel,
    DialogResult.No => MessageBoxResult.No,
    DialogResult.None => MessageBoxResult.None,
    DialogResult.OK => MessageBoxResult.OK,
    DialogResult.Yes => MessageBoxResult.Yes, _ => throw new ArgumentOutOfRangeException("Convert(BvDialogResult value)")
  };

  /// <summary>
  /// Maps the five WPF results back to the platform ones. For example, a box closed with Yes
  /// returns DialogResult.Yes.
  /// </summary>
  private DialogResult Convert(MessageBoxResult result) => result switch {
    MessageBoxResult.Cancel => DialogResult.Cancel,
    MessageBoxResult.No => DialogResult.No,
    MessageBoxResult.None => DialogResult.None,
    MessageBoxResult.OK => DialogResult.OK,
    MessageBoxResult.Yes => DialogResult.Yes, _ => throw new ArgumentOutOfRangeException("Convert(MessageBoxResult result)")
  };

  /// <summary>
  /// The four button sets map one to one by name.
  /// </summary>
  private System.Windows.MessageBoxButton Convert(MessageBoxButton value) => value switch {
    MessageBoxButton.OK => System.Windows.MessageBoxButton.OK,
    MessageBoxButton.OKCancel => System.Windows.MessageBoxButton.OKCancel,
    MessageBoxButton.YesNo => System.Windows.MessageBoxButton.YesNo,
    MessageBoxButton.YesNoCancel => System.Windows.MessageBoxButton.YesNoCancel,
    _ => throw new ArgumentOutOfRangeException("Convert(BvMessageBoxButton value)")
  };

  /// <summary>
  /// Five icon kinds are mapped, and any other platform MessageBoxImage value throws
  /// ArgumentOutOfRangeException.
  /// </summary>
  private System.Windows.MessageBoxImage Convert(MessageBoxImage value) => value switch {
    MessageBoxImage.None => System.Windows.MessageBoxImage.None,
    MessageBoxImage.Error => System.Windows.MessageBoxImage.Error,
    MessageBoxImage.Warning => System.Windows.MessageBoxImage.Warning,
    MessageBoxImage.Information => System.Windows.MessageBoxImage.Information,
    MessageBoxImage.Question => System.Windows.MessageBoxImage.Question,
    _ => throw new ArgumentOutOfRangeException("Convert(BvMessageBoxImage value)")
  };

  #endregion
}
