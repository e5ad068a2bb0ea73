/*
 * Builds the list of network inputs for the equipment selection window and tracks which one is
 * selected. The constructor merges the given device collectors into one NetInputItem per input and
 * passes each item this class's ShowObjects method. When that method runs, it flags ShowAgain,
 * raises HideWindow and highlights the nodes on the plan in the configured colour. Changes to
 * Inputs and SelectedInput are announced through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Platform;
using Prisarix.Acad.Module;
using Prisarix.Settings;
using System.Collections.ObjectModel;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.SelectEquipment
{
    public class SelectEquipmentViewModel : INotifyPropertyChanged
    {
        #region Fields

        readonly ISettingsService _settingsService;
        readonly ICadShowOnPlanService _cadShowOnPlanService;

        private ObservableCollection<NetInputItem> _inputs = new ObservableCollection<NetInputItem>();
        private NetInputItem _selectedInput;

        #endregion

        #region Constructors

        public SelectEquipmentViewModel(IEnumerable<CalcDeviceCollector> deviceCollectors, string selected = null)
        {
            _settingsService = CwPlatform.ResolveNotNull<ISettingsService>();
            _cadShowOnPlanService = CwPlatform.ResolveNotNull<ICadShowOnPlanService>();

            // AddRange fills the existing collection in place without calling the Inputs setter,
            // so no Inputs change notice is raised here.
            Inputs.AddRange(BuildInputItems(deviceCollectors, ShowObjects));

            if (Inputs.Count > 0)
            {
                // Picks the input whose InputName equals selected, otherwise the first one; e.g.
                // inputs A and B with selected "B" selects B, and with "C" selects A. With no
                // inputs, SelectedInput stays null.
                SelectedInput = Inputs.FirstOrDefault(i => i.Input.InputName == selected) ?? Inputs[0];
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<NetInputItem> Inputs
        {
            get { return _inputs; }
            set
            {
                _inputs = value;
                OnPropertyChanged("Inputs");
            }
        }

        #endregion

        public event EventHandler HideWindow;

        private void OnHideWindow()
        {
            // Raised only when at least one handler is attached.
            if (HideWindow != null)
                HideWindow(this, EventArgs.Empty);
        }

        private static IEnumerable<NetInputItem> BuildInputItems(IEnumerable<CalcDeviceCollector> deviceCollectors, ShowObjectsOnPlanDelegate showObjects)
        {
            // Keyed by input, so collectors that share one input feed their device groups into a
            // single item.
            var resultDictionary = new Dictionary<INetInput, NetInputItem>();

            foreach (var deviceCollector in deviceCollectors)
            {
                var input = deviceCollector.NetInput;

                NetInputItem netInputItem;

                if (!resultDictionary.TryGetValue(input, out netInputItem))
                {
                    netInputItem = new NetInputItem(input, showObjects, CwPlatform.ResolveNotNull<ITbDeviceGroupItemFactory>());
                    resultDictionary[input] = netInputItem;
                }

                netInputItem.AddDeviceGroups(deviceCollector.DeviceGroups);
            }

            return resultDictionary.Values;
        }

        public NetInputItem SelectedInput
        {
            get { return _selectedInput; }
            set
            {
                _selectedInput = value;
                OnPropertyChanged("SelectedInput");
            }
        }

        private void ShowObjects(IEnumerable<IAcadNode> acadNodes)
        {
            // ShowAgain is set before HideWindow fires, so a subscriber reading it during the
            // event already sees true.
            ShowAgain = true;
            OnHideWindow();

            var cColor = _settingsService.GetColor(ColorTypes.HighlightedObjects);

            // A highlight colour setting of None falls back to red.
            if (cColor == CwColor.None)
            {
                cColor = CwColors.Red;
            }

            _cadShowOnPlanService.ShowObjects(acadNodes, new ShowObjectSettings { Color = cColor });
        }

        public bool Recalc { get; set; }
        public bool ShowNetWindow { get; set; }

        public bool ShowAgain { get; set; }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
