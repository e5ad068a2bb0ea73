using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>The page of a read-only text setting: its lines, and the Copy button beside them.</summary>
internal sealed class ReadOnlyTextSettingViewModel
    : SettingViewModel
  {
    private readonly IClipboardWriter _clipboard;
    private readonly IChatLog _log;

    /// <summary>Creates the page from its read-only text setting.</summary>
    /// <param name="clipboard">The clipboard the Copy command writes the lines to.</param>
    /// <param name="log">It gets the copy error the clipboard can throw.</param>
    public ReadOnlyTextSettingViewModel(
      ReadOnlyTextSetting setting,
      IClipboardWriter clipboard,
      IChatLog log,
      Action<Exception> onError)
      : base(setting)
      {
        Guard.ThrowIf.Argument.IsNull(setting, nameof(setting));
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        Guard.ThrowIf.Argument.IsNull(log, nameof(log));
        Guard.ThrowIf.Argument.IsNull(onError, nameof(onError));
        _clipboard = clipboard;
        _log = log;
        Text = setting.Text;
        // The Copy button is never disabled, even when Text is empty.
        CopyCommand = new RelayCommand(Copy, () => true, onError);
      }

    /// <summary>The lines behind the page.</summary>
    public string Text
      {
        get;
      }

    /// <summary>The command of the Copy button; always enabled, even with no lines.</summary>
    public ICommand CopyCommand
      {
        get;
      }

    /// <summary>Copies the lines to the clipboard; a rejected write shows, and logs, its reason.</summary>
    private void Copy()
      {
        try
          {
            _clipboard.WriteText(Text);
            // A successful copy clears the error an earlier failed copy left.
            Error = null;
          }
        catch (Win32Exception exception)
          {
            _log.Write($"The text was not copied: {exception.Message}");
            Error = string.Format(CultureInfo.CurrentCulture, Strings.CopyFailed, exception.Message);
          }
      }
  }
