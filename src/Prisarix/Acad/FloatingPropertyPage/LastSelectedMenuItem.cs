/*
 * Base for one entry in the recently used configuration menu. It carries a layer name, a layer
 * colour and a tooltip that derived classes supply by overriding GetToolTip.
 */
using System.ComponentModel;
using Prisarix.Utils;

namespace Prisarix.Acad.FloatingPropertyPage
{
    public class LastSelectedMenuItem : INotifyPropertyChanged
    {
        public string ToolTip => GetToolTip();

        private CwColor _layerColor;

        /// <summary>
        /// Only LayerColor raises a change notification; setting LayerName does not notify bound
        /// views.
        /// </summary>
        public CwColor LayerColor
        {
            get => _layerColor;
            set
            {
                _layerColor = value;
                OnPropertyChanged(nameof(LayerColor));
            }
        }

        public string LayerName { get; set; }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        protected virtual string GetToolTip() => string.Empty;
    }
}
