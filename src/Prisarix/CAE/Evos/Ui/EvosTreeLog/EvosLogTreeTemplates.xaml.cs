/*
 * Holds the code-behind for a XAML resource set and a one-way value converter that turns an action
 * label into an icon. The converter compares the incoming string with the current localized texts
 * of two actions. Any other value, or a non-string, yields null, so no image is shown.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog
{
    /// <summary>
    /// Interaction logic for EvosLogTreeTemplates.xaml
    /// </summary>
    public sealed partial class EvosLogTreeTemplates
    {
        public EvosLogTreeTemplates()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Конвертер для иконок действий
    /// </summary>
    public sealed class ActionIconConverter : IValueConverter
    {
        public object Convert(
            object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            if (value is string action)
            {
                string imagePath = null;
                
                // Labels match only by exact equality with the localized text, which is fetched on
                // each call, so a label built under another UI language falls through to null.
                if (action == GalmeriaEvosToolsLocalizationDictionary.ПоказатьНаПлане.GetLocalizedString())
                {
                    imagePath = "/Prisarix.Cad.Toolware;component/Resources/ShowOnPlan.png";
                }
                else if (action == GalmeriaEvosToolsLocalizationDictionary.ОткрытьБд.GetLocalizedString())
                {
                    imagePath = "/Prisarix.Platform;component/Resources/DB copy.png";
                }
                
                if (imagePath != null)
                {
                    // Any failure while creating the bitmap, such as a resource path that cannot
                    // be resolved, is swallowed and the binding gets null instead of an exception.
                    try
                    {
                        return new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            
            return null;
        }

        public object ConvertBack(
            object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            // Only one-way binding is possible; a two-way binding through this converter throws.
            throw new NotSupportedException();
        }
    }
}
