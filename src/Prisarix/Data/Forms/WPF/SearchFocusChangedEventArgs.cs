using System;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Represent Data for the SearchFocusChanged event
/// </summary>
public sealed class SearchFocusChangedEventArgs : EventArgs
{
  /// <summary>Representation data for the SearchFocusChanged event</summary>
  /// <param name="isInFocus">searchBox</param>
  public SearchFocusChangedEventArgs(bool isInFocus) => IsInFocus = isInFocus;

  /// <summary>Get or Set IsInFocus</summary>
  public bool IsInFocus { get; set; }
}
