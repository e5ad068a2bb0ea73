/*
 * Legend grid node shown as a note table; ReversedLevels supplies its level strings under a Level
 * field label.
 */
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination
{
    [NoteTable(Text=WireCommonLocalizationDictionary.IlluminationGrid)]
    public interface IIlluminationLegendGrid : IAcadNode
    {
        [NoteField(Text = WireCommonLocalizationDictionary.Level)]
        IEnumerable<string> ReversedLevels { get; }
    }
}
