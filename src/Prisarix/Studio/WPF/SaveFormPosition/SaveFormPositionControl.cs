using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.Wpf;

namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// Invisible element put into a window that keeps the window's layout between runs: when the
/// window is shown it reads the saved place, size and splitter positions, and when the window
/// closes it writes them, into a file of the user's settings named after the window.
/// </summary>
public class SaveFormPositionControl : FrameworkElement, ISettingItem
{
  private bool _loaded;

  public SaveFormPositionControl()
  {
    Visibility = Visibility.Collapsed;
    Loaded += OnLoaded;
  }

  /// <summary>
  /// An element that keeps its layout under <paramref name="name"/>: the whole window for
  /// <see cref="SaveTargetEnum.Form"/>, else only the content it is put in.
  /// </summary>
  public SaveFormPositionControl(string name, SaveTargetEnum saveTarget)
    : this()
  {
    Name = name;
    SaveTarget = saveTarget == SaveTargetEnum.Form ? Target.WholeForm : Target.Content;
  }

  /// <summary>
  /// What is kept: the whole window or only its content.
  /// </summary>
  public Target SaveTarget { get; set; } = Target.WholeForm;

  /// <summary>
  /// The element whose splitters and settings are kept; by default the window.
  /// </summary>
  public ContentControl TargetElement { get; set; }

  /// <summary>
  /// The window the element is in; known once the element is loaded.
  /// </summary>
  public Window ParentWindow { get; set; }

  /// <summary>
  /// Name of the kept layout: the type of the window and the name of this element.
  /// </summary>
  public string SettingName =>
    (ParentWindow?.GetType().FullName ?? TargetElement?.GetType().FullName ?? GetType().FullName)
    + (string.IsNullOrEmpty(Name) ? string.Empty : "." + Name);

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    if (_loaded)
    {
      return;
    }

    _loaded = true;
    ParentWindow ??= Window.GetWindow(this);
    TargetElement ??= (ContentControl)ParentWindow ?? FindContentControl();
    if (ParentWindow != null)
    {
      ParentWindow.Closing += ParentWindowClosing;
    }

    var path = GetPath();
    if (path != null)
    {
      new SaveFormPositionSerializer().Load(new List<ISettingItem> { this }, path, GetType());
    }
  }

  /// <summary>
  /// The nearest element above this one that holds content (a user control, a window).
  /// </summary>
  private ContentControl FindContentControl()
  {
    DependencyObject element = this;
    while (element != null && !(element is ContentControl))
    {
      element = LogicalTreeHelper.GetParent(element) ?? System.Windows.Media.VisualTreeHelper.GetParent(element);
    }

    return element as ContentControl;
  }

  private void ParentWindowClosing(object sender, CancelEventArgs e)
  {
    if (e.Cancel)
    {
      return;
    }

    ParentWindow.Closing -= ParentWindowClosing;
    var path = GetPath();
    if (path != null)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(path) ?? string.Empty);
      new SaveFormPositionSerializer().Save(path, new List<ISettingItem> { this }, GetType());
    }
  }

  /// <summary>
  /// The file of the kept layout; null when the user has no settings folder.
  /// </summary>
  private string GetPath()
  {
    var folder = CwPlatform.TryResolve<IDirectories>(out var directories) ? directories.LocalUserSettings : null;
    if (string.IsNullOrEmpty(folder))
    {
      return null;
    }

    var name = string.Join("_", SettingName.Split(Path.GetInvalidFileNameChars()));
    return Path.Combine(folder, "FormPositions", name + ".xml");
  }
}
