/*
 * Lets the user pick which UGO a single fixture setting uses. UgoDatas offers only those UGO base
 * entries whose element type id equals the type id of the setting's UgoType. SelectedUgo resolves
 * the setting's stored name against that filtered list. Reading SelectedUgo can write a fallback
 * name back into the setting, and assigning it stores the new name and raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
    public sealed class FixtureUgoSettingViewModel : INotifyPropertyChanged
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        public FixtureUgoSettingViewModel(IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes,
            FixtureUgoSetting fixtureUgoSetting)
        {
            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
            FixtureUgoSetting = fixtureUgoSetting;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FixtureUgoSetting FixtureUgoSetting { get; }

        public WoUgoData SelectedUgo
        {
            get
            {
                var allUgoData = UgoDatas;
                var actualUgoData =
                    allUgoData.Find(ugo => ugo.UgoName == FixtureUgoSetting.SelectedUgoName);

                // An entry with an empty name counts as no match. The first candidate is then used
                // and its name is written back into FixtureUgoSetting, so merely reading this
                // property can change the stored setting.
                if (string.IsNullOrEmpty(actualUgoData.UgoName) && allUgoData.Count > 0)
                {
                    actualUgoData = allUgoData[0];
                    FixtureUgoSetting.SelectedUgoName = actualUgoData.UgoName;
                }

                return actualUgoData;
            }
            set
            {
                FixtureUgoSetting.SelectedUgoName = value.UgoName;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedUgo)));
            }
        }

        public List<WoUgoData> UgoDatas
        {
            get
            {
                // A new list is built on every read, so SelectedUgo always searches a fresh
                // snapshot of the UGO base.
                var result = new List<WoUgoData>();
                foreach (var ugo in _ugoBaseComponent.UgoList)
                {
                    // An entry with id -1 is skipped even when GetTypeId also returns -1, so
                    // unresolved types never match each other. GetTypeId is called again for every
                    // entry.
                    if (ugo.UgoElemTypeId != -1 &&
                        ugo.UgoElemTypeId == _ugoTypes.GetTypeId(FixtureUgoSetting.UgoType))
                    {
                        result.Add(ugo);
                    }
                }

                return result;
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
