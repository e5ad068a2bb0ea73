/*
 * A small dialog that collects one height value through the UserHeight dependency property. The OK
 * button closes the window, and so does Enter unless the text box has a validation error. The
 * caller reads UserHeight after the dialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Extensions;
using Prisarix.Platform;

namespace Prisarix.Electrica
{
  /// <summary>
  /// Логика взаимодействия для SelectDirectionPointHeightForm.xaml
  /// </summary>
  public partial class SelectDirectionPointHeightForm : Window
  {
    /// <summary>
    /// Registered without metadata, so the default is 0.0.
    /// </summary>
    public static readonly DependencyProperty UserHeightProperty = DependencyProperty.Register(
      nameof(UserHeight), typeof(double), typeof(SelectDirectionPointHeightForm));

    /// <summary>
    /// _textBox is the element declared in the XAML; the property throws if that field is not set.
    /// </summary>
    private TextBox TextBox => _textBox ?? throw new System.NullReferenceException();

    public SelectDirectionPointHeightForm()
    {
      InitializeComponent();
    }

    private void _okButton_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    public double UserHeight
    {
      get
      {
        var value = GetValue(UserHeightProperty);
        // Guards the cast below; a registered double property normally holds a value.
        Common.Guard.ThrowIf.Variable.IsNull(value);
        return (double)value;
      }
      set => SetValue(UserHeightProperty, value);
    }

    private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
    {
      // While the text box has a validation error, Enter leaves the window open so the user can
      // correct the input.
      if (Validation.GetHasError(TextBox))
        return;

      if (e.Key == Key.Enter)
        Close();
    }
  }
}
