// Stand-in for the XmlDiffPatch library's XmlDiff: tells whether two XML documents are equal. Written from its one
// caller (XmlComparer, which makes it through reflection with IgnoreChildOrder and reads Compare's answer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace Microsoft.XmlDiffPatch
{
    /// <summary>What the comparison leaves out of account.</summary>
    [Flags]
    public enum XmlDiffOptions
    {
        /// <summary>Children are compared in their order.</summary>
        None = 0,

        /// <summary>The children of a node are compared as a set: the same children in another order are equal.</summary>
        IgnoreChildOrder = 1,
    }

    /// <summary>Compares two XML documents by their content.</summary>
    public class XmlDiff
    {
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        private readonly XmlDiffOptions _options;

        public XmlDiff(XmlDiffOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// True when both documents hold the same nodes: elements and attributes by namespace and local name (not
        /// prefix), attributes in any order, text, CDATA, comments and processing instructions by value. The XML
        /// declaration and whitespace between elements (not under xml:space="preserve") do not count.
        /// </summary>
        public bool Compare(XmlReader sourceReader, XmlReader changedReader)
        {
            using (var sha = SHA256.Create())
            {
                return Digest(Load(sourceReader), sha).SequenceEqual(Digest(Load(changedReader), sha));
            }
        }

        private static XmlDocument Load(XmlReader reader)
        {
            var document = new XmlDocument { PreserveWhitespace = false };
            document.Load(reader);
            return document;
        }

        // A node's digest covers its kind, name and value, its attributes (always as a set) and its children's
        // digests, in order or sorted when the child order is ignored: equal digests are equal subtrees.
        private byte[] Digest(XmlNode node, HashAlgorithm sha)
        {
            var children = node.ChildNodes.Cast<XmlNode>()
                .Where(c => c.NodeType != XmlNodeType.XmlDeclaration && c.NodeType != XmlNodeType.Whitespace)
                .Select(c => Convert.ToBase64String(Digest(c, sha)));
            if ((_options & XmlDiffOptions.IgnoreChildOrder) != 0)
            {
                children = children.OrderBy(c => c, StringComparer.Ordinal);
            }

            var attributes = node.Attributes?.Cast<XmlAttribute>()
                .Where(a => a.NamespaceURI != XmlnsNamespace)
                .Select(a => a.NamespaceURI + "\n" + a.LocalName + "\n" + a.Value)
                .OrderBy(a => a, StringComparer.Ordinal) ?? Enumerable.Empty<string>();

            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((int)node.NodeType);
                writer.Write(node.NamespaceURI ?? string.Empty);
                writer.Write(node.LocalName ?? string.Empty);
                writer.Write(node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.Document ? string.Empty : node.Value ?? string.Empty);
                WriteList(writer, attributes);
                WriteList(writer, children);
                writer.Flush();
                return sha.ComputeHash(stream.ToArray());
            }
        }

        private static void WriteList(BinaryWriter writer, IEnumerable<string> items)
        {
            var list = items.ToList();
            writer.Write(list.Count);
            foreach (var item in list)
            {
                writer.Write(item);
            }
        }
    }
}
