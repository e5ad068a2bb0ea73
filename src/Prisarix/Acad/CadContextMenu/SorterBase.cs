/*
 * Orders named items by a list of names stored in an XML file. If the file is absent, the current
 * order is written out and returned. Otherwise items follow the file's order, names without a
 * matching item are skipped, and items the file lacks are appended in their incoming order. The
 * file is rewritten when either of those happens. Any exception returns the incoming order
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Prisarix.Acad.CadContextMenu;

public abstract class SorterBase<T>
    where T : INameable
{
    protected abstract string RootXmlElementName { get; }

    protected abstract string XmlElementName { get; }

    protected abstract string FilePath { get; }

    public List<T> Sort(ICollection<T> items)
    {
        try
        {
            if (!File.Exists(FilePath))
            {
                Save(items);
                return items.ToList();
            }

            return Load(items);
        }
        catch (Exception)
        {
            // Errors such as an unreadable file or malformed XML fall back to the incoming order
            // instead of propagating to the caller.
            return items.ToList();
        }
    }

    private void Save(ICollection<T> items)
    {
        string filePath = FilePath;
        var settings = new XmlWriterSettings
        {
            Indent = true
        };
        using var writer = XmlWriter.Create(filePath, settings);
        writer.WriteStartDocument();
        writer.WriteStartElement(RootXmlElementName);
        foreach (T item in items)
        {
            writer.WriteElementString(XmlElementName, item.Name);
        }

        writer.WriteEndElement();
        writer.WriteEndDocument();
    }

    private List<T> Load(ICollection<T> items)
    {
        bool needRewriteFile = false;
        var veryOrderedItems = new List<T>();
        using (var reader = XmlReader.Create(FilePath))
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(reader);
            XmlNodeList itemNodes = xmlDoc.GetElementsByTagName(XmlElementName);
            foreach (XmlElement itemElement in itemNodes)
            {
                // Matching uses an exact ordinal name comparison and takes the first item with
                // that name.
                T? item = items.FirstOrDefault(c => c.Name == itemElement.InnerText);
                if (item != null)
                {
                    veryOrderedItems.Add(item);
                }
                else
                {
                    needRewriteFile = true;
                }
            }

            // Example: items A, B, C with a file listing C, X, A give C, A, then B appended; X and
            // the appended B both mark the file for rewriting.
            if (veryOrderedItems.Count != items.Count)
            {
                needRewriteFile = true;
                var processedCommands = new HashSet<T>(veryOrderedItems);
                veryOrderedItems.AddRange(items.Where(c => !processedCommands.Contains(c)));
            }
        }

        if (needRewriteFile)
        {
            // Saving waits until after the using block because the reader still holds the same
            // file open inside it.
            Save(veryOrderedItems.AsReadOnly());
        }

        return veryOrderedItems;
    }
}
