/*
 * Saves and restores where named tool bars sit, as an XML list of band elements, each holding a
 * bar's name, its row (Band) and its position within that row (BandIndex). Save writes every bar
 * it is given. Load applies stored values back to bars matched by name, and bars with no stored
 * entry stay where they are.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using Prisarix.Studio.UI;

namespace Prisarix.Studio.Core.UI.Bars.Tool;

static class ToolBandPlaces
{
    private const string Root = "toolBands";
    private const string Band = "band";
    private const string Name = "name";
    private const string Row = "row";
    private const string Place = "place";

    public static void Save(ImmutableArray<(string Name, ToolBar Band)> bands, string path)
    {
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        // The output has the shape toolBands, then one band per bar, for example name=Standard
        // row=1 place=0.
        var root = new XElement(
            Root,
            bands.Select(band =>
            {
                return new XElement(
                    Band,
                    new XAttribute(Name, band.Name),
                    new XAttribute(Row, band.Band.Band),
                    new XAttribute(Place, band.Band.BandIndex));
            })
        );

        SettingsFile.Write(path, root.Save);
    }

    public static void Load(ImmutableArray<(string Name, ToolBar Band)> bands, string path)
    {
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        // With no file yet, every bar keeps its current place.
        if(!File.Exists(path))
            return;

        try
        {
            var document = XDocument.Load(path);
            var root = document.Root;
            var elements =
                root?.Elements(Band).ToList()
                ?? new System.Collections.Generic.List<XElement>();

            foreach(var bandPair in bands)
            {
                string name = bandPair.Name;
                ToolBar band = bandPair.Band;
                // If the file holds duplicate names, the first matching element wins.
                var element = elements.FirstOrDefault(element => (string)element.Attribute(Name) == name);
                if(element != null)
                {
                    // A missing attribute keeps the bar's current value. A non-integer one throws
                    // FormatException, which is caught below, and bars handled before it keep
                    // their new places.
                    band.Band = (int?)element.Attribute(Row) ?? band.Band;
                    band.BandIndex = (int?)element.Attribute(Place) ?? band.BandIndex;
                }
            }
        }
        catch(Exception ex) when(ex is XmlException or IOException or UnauthorizedAccessException or FormatException)
        {
            // Only XML, I/O, access and number-format failures are traced and ignored; any other
            // exception propagates.
            Trace.WriteLine(@"Tool band places " + path + @" are not read: " + ex.Message);
        }
    }
}
