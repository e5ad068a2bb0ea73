/*
 * Presents the first radiator among a node's devices as display strings and flags for its
 * connection chokes, its housing name and its connection pipe. Every getter filters HtDevices down
 * to Radiator instances again and reads only the first one, so later radiators in the same node
 * never change the values. With no radiator, strings come back empty and flags false. GetRecord
 * passes the item itself to HtDeviceNodeRecordGenerator to build the record.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.HtDeviceNodes;

public class HtRadiatorNodeItem : HtDeviceNodeItemBase, IHtRadiatorNodeItem
{
    #region Public properties

    /// <summary>
    /// Filtering is lazy, so each read re-enumerates HtDevices. Devices of other types are skipped,
    /// not rejected.
    /// </summary>
    public IEnumerable<Radiator> Radiators => HtDevices.OfType<Radiator>();

    #region IHtRadiatorNodeItem members

    /// <summary>
    /// The string and flag properties follow one pattern. The string is GetChokeText applied to the
    /// matching choke of the first radiator. The Is flag is that choke's IsPresent. Both fall back
    /// to empty or false when there is no radiator.
    /// </summary>
    public string FirstLeftChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.FirstLeftChoke);
        }
    }

    public string FirstRightChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.FirstRightChoke);
        }
    }

    /// <summary>
    /// Returns empty when there is no radiator or it has no Db entry. A section radiator puts the
    /// short name and SectionCount into the localized template, for example a short name and 12
    /// sections. Other types use the short name alone.
    /// </summary>
    public string RadiatorName
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            if (radiator?.Db == null)
            {
                return string.Empty;
            }
            var text = radiator.Db.RadiatorType == Heating.DbObjects.RadiatorType.SectionRadiator
                           ? string.Format(HtNetsLocalizationDictionary._0___1_Секций.GetLocalizedString(),
                                           radiator.Db.ShortName, radiator.SectionCount)
                           : radiator.Db.ShortName;
            // When a Maevski tap is present, its short name is appended through a second template,
            // so one string can carry both parts.
            if (radiator.IsPresentMaevskiTap)
            {
                text += string.Format(HtNetsLocalizationDictionary._КранМаевского_0_.GetLocalizedString(),
                                      radiator.DbMaevskiTap.ShortName);
            }
            return text;
        }
    }

    /// <summary>
    /// Empty when there is no radiator or no pipe entry. Otherwise it is the pipe's
    /// DbSpecDescriptionOrDbName.
    /// </summary>
    public string PipeName
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator?.DbPipe == null ? string.Empty : radiator.DbPipe.DbSpecDescriptionOrDbName;
        }
    }

    public bool IsFirstLeftChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.FirstLeftChoke.IsPresent;
        }
    }

    public string SecondLeftChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.SecondLeftChoke);
        }
    }

    public bool IsSecondLeftChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.SecondLeftChoke.IsPresent;
        }
    }

    public bool IsFirstRightChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.FirstRightChoke.IsPresent;
        }
    }

    public string SecondRightChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.SecondRightChoke);
        }
    }

    public bool IsSecondRightChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.SecondRightChoke.IsPresent;
        }
    }

    public string FirstBottomChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.FirstBottomChoke);
        }
    }

    public bool IsFirstBottomChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.FirstBottomChoke.IsPresent;
        }
    }

    public string SecondBottomChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator == null ? string.Empty : GetChokeText(radiator.SecondBottomChoke);
        }
    }

    public bool IsSecondBottomChoke
    {
        get
        {
            var radiator = Radiators.FirstOrDefault();
            return radiator != null && radiator.SecondBottomChoke.IsPresent;
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Hands this whole item to HtDeviceNodeRecordGenerator and returns whatever record it
    /// produces.
    /// </summary>
    public override HtDeviceRecordBase GetRecord()
    {
        return HtDeviceNodeRecordGenerator.GetRecord(this);
    }
}
