using System;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
///   Представляет Информация для события SearchPropertyChanged
/// </summary>
public sealed class SearchPropertyChangedEventArgs : EventArgs
{
  /// <summary>Представления данных для события SearchPropertyChanged</summary>
  /// <param name="text">строка поиска</param>
  public SearchPropertyChangedEventArgs(string text) => SearchText = text;

  /// <summary>Текст поисковой строки</summary>
  public string SearchText;
}
