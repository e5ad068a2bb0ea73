/*
 * Extracts the text and pictures of a WordprocessingML package. ReadAsync first checks the raw
 * stream for encryption and unpacked size, then finds the main part through the package
 * relationships, loads it as XML and passes its body to a MainPartReader. That reader walks
 * paragraphs and table rows, with content-control wrappers flattened, and turns each into one line
 * of a TextLimit. It resolves picture relationship ids to part names and passes each part's bytes
 * once to a DocumentImageCollector created for this document alone. Nesting is bounded by
 * MaxDepth, and runs under deletions, moved-from ranges or compatibility fallbacks are not read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Prisarix.AgentChat.Conversations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Extracts text and images from a WordprocessingML file
/// </summary>
/// <remarks>Only the main part is read; deleted and moved-away revisions are skipped</remarks>
internal sealed partial class DocxAttachmentReader : IDocumentReader
{
    /// <summary>
    /// Creates the reader
    /// </summary>
    /// <param name="texts">The markers and the unusable text</param>
    /// <param name="maxImageBytes">The total picture size limit of one document</param>
    /// <param name="maxImagePixels">The per-picture pixel limit</param>
    /// <param name="maxUnpackedBytes">The unpacked size limit, declared sizes included</param>
    /// <param name="maxCharacters">The text size limit</param>
    public DocxAttachmentReader(AttachedImageTexts texts, long maxImageBytes, long maxImagePixels, long maxUnpackedBytes, int maxCharacters)
    {
        Guard.ThrowIf.Argument.IsNull(texts);
        _texts = texts;
        _maxImageBytes = maxImageBytes;
        _maxImagePixels = maxImagePixels;
        _maxUnpackedBytes = maxUnpackedBytes;
        _maxCharacters = maxCharacters;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Extensions { get; } = ImmutableArray.Create(".docx");

    /// <inheritdoc />
    public Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(content);
        // Both checks run on the raw stream before the archive is opened, so an encrypted or
        // oversized package fails before any part is unpacked.
        OfficeEncryption.ThrowIfEncrypted(content);
        OfficePackage.ThrowIfTooLarge(content, _maxUnpackedBytes, cancellationToken);
        using ZipArchive archive = new(content, ZipArchiveMode.Read, leaveOpen: true);
        string mainPart = MainPart(archive);
        XDocument document = ReadPart(archive, mainPart);
        // A main part without a w:body element is rejected rather than read as an empty document.
        if (document.Root?.Element(Word + "body") is not { } body)
        {
            throw new InvalidDataException("The document has no body.");
        }
        // A new collector for each call keeps the image byte budget and the duplicate detection
        // from spanning documents.
        MainPartReader reader = new(archive, mainPart, new DocumentImageCollector(_texts, _maxImageBytes, _maxImagePixels), cancellationToken);
        // All work is synchronous, so the result is wrapped in an already completed task.
        return Task.FromResult(reader.Read(body, new TextLimit(_maxCharacters)));
    }

    private static string MainPart(ZipArchive archive)
    {
        // The package-level relationships name the main part; the first relationship whose Type
        // equals MainPartRelationship exactly is taken.
        XElement? root = ReadPart(archive, "_rels/.rels").Root;
        string? target = root?.Elements(PackageRelationships + "Relationship")
            .FirstOrDefault(relationship => (string?)relationship.Attribute("Type") == MainPartRelationship)
            ?.Attribute("Target")?.Value;
        // Entry names are looked up without a leading slash, so "/word/document.xml" becomes
        // "word/document.xml".
        return target?.TrimStart('/') ?? throw new InvalidDataException("The document has no main part.");
    }

    private static XDocument ReadPart(ZipArchive archive, string name)
    {
        ZipArchiveEntry part = archive.GetEntry(name) ?? throw new InvalidDataException($"The file has no part '{name}'.");
        using Stream stream = part.Open();
        using XmlReader reader = XmlReader.Create(stream, new()
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null,
            CloseInput = true,
        });
        // PreserveWhitespace keeps whitespace-only text nodes, so a w:t holding a single space
        // still adds that space to the paragraph text.
        return XDocument.Load(reader, LoadOptions.PreserveWhitespace);
    }

    /// <summary>
    /// Yields the child elements of a container, replacing each w:sdt by the children of its
    /// w:sdtContent, recursively; an sdt without content yields nothing, and each sdt level costs
    /// one step of depth.
    /// </summary>
    private static IEnumerable<XElement> Children(XElement container, int depth)
    {
        foreach (XElement child in container.Elements())
        {
            if (child.Name != Word + "sdt")
            {
                yield return child;
            }
            else if (child.Element(Word + "sdtContent") is { } wrapped)
            {
                foreach (XElement inner in Children(wrapped, Deeper(depth)))
                {
                    yield return inner;
                }
            }
        }
    }

    private static int Deeper(int depth)
    {
        // Depth 63 becomes 64, and depth 64 throws, so recursion through nested content controls
        // and table cells stops at MaxDepth levels.
        if (depth >= MaxDepth)
        {
            throw new InvalidDataException($"The document nests blocks deeper than {MaxDepth} levels.");
        }
        return depth + 1;
    }

    /// <summary>
    /// A run is skipped if any ancestor is a fallback, a moved-from range or a deletion; the
    /// fallback repeats the content of its AlternateContent choice, so reading it would double the
    /// text.
    /// </summary>
    private static bool IsShown(XElement run) => !run.Ancestors().Any(ancestor =>
        ancestor.Name == Compatibility + "Fallback" || ancestor.Name == Word + "moveFrom" || ancestor.Name == Word + "del");

    /// <summary>
    /// Reads the main part
    /// </summary>
    private sealed partial class MainPartReader
    {
        /// <summary>
        /// Creates a reader
        /// </summary>
        /// <param name="archive">The archive the document is in</param>
        /// <param name="mainPart">The path of the main part</param>
        /// <param name="images">The collector of the document</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public MainPartReader(ZipArchive archive, string mainPart, DocumentImageCollector images, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(archive);
            Guard.ThrowIf.Argument.IsNull(mainPart);
            Guard.ThrowIf.Argument.IsNull(images);
            _archive = archive;
            // The main part's relationships are resolved once here and reused for every picture in
            // the body.
            _pictureParts = PictureParts(archive, mainPart);
            _images = images;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Reads the document body
        /// </summary>
        public DocumentContent Read(XElement body, TextLimit text)
        {
            Guard.ThrowIf.Argument.IsNull(body);
            Guard.ThrowIf.Argument.IsNull(text);
            string separator = "";
            // Lines are joined with "\n" and no trailing separator, so a body of two paragraphs
            // yields "a\nb".
            foreach (string line in Lines(body, 0))
            {
                text.Append(separator);
                text.Append(line);
                separator = "\n";
            }
            // The collector's pictures are taken after all lines have been read, so their numbers
            // match the marks in the text.
            return new DocumentContent(text.Text, text.OmittedLength, _images.Images);
        }

        private static ConstantDictionary<string, string> PictureParts(ZipArchive archive, string mainPart)
        {
            int separator = mainPart.LastIndexOf('/');
            string folder = separator < 0 ? "" : mainPart[..separator];
            // For "word/document.xml" the folder is "word" and the relationships part is
            // "word/_rels/document.xml.rels"; for "document.xml" it is "_rels/document.xml.rels".
            string relationships = (separator < 0 ? "" : folder + "/") + "_rels/" + mainPart[(separator + 1)..] + ".rels";
            Dictionary<string, string> parts = new(StringComparer.Ordinal);
            // Without a relationships part the map stays empty, and every picture in the body is
            // then marked as unusable.
            if (archive.GetEntry(relationships) is not null)
            {
                foreach (XElement relationship in ReadPart(archive, relationships).Root?.Elements(PackageRelationships + "Relationship") ?? Enumerable.Empty<XElement>())
                {
                    // Relationships without an Id or Target, or pointing outside the package, get
                    // no entry, so a picture that uses them is marked as unusable.
                    if ((string?)relationship.Attribute("Id") is not { } id
                        || (string?)relationship.Attribute("Target") is not { } target
                        || (string?)relationship.Attribute("TargetMode") == "External")
                    {
                        continue;
                    }
                    // A repeated Id keeps the target of its last occurrence.
                    parts[id] = Resolve(folder, target);
                }
            }
            return parts.ToConstantDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// Normalises a target against the source part's folder: a target starting with '/' is
        /// taken from the package root, "." and empty segments are dropped, and ".." removes the
        /// previous segment but never climbs above the root.
        /// </summary>
        private static string Resolve(string folder, string target)
        {
            List<string> segments = new();
            Action<string> add = segment =>
            {
                if (segment == "..")
                {
                    if (segments.Count > 0)
                    {
                        segments.RemoveAt(segments.Count - 1);
                    }
                }
                else if (segment.Length > 0 && segment != ".")
                {
                    segments.Add(segment);
                }
            };
            // Folder "word" with target "../media/image1.png" gives segments word, .., media,
            // image1.png and so "media/image1.png"; "/word/media/a.png" gives "word/media/a.png".
            foreach (string segment in (target.StartsWith('/') ? target : folder + "/" + target).Split('/'))
            {
                add(segment);
            }
            return string.Join("/", segments);
        }

        /// <summary>
        /// Reads at most <paramref name="limit"/> bytes of an entry
        /// </summary>
        /// <remarks>The sizes recorded in a package are not trusted</remarks>
        private static byte[] ReadLimited(ZipArchiveEntry part, long limit)
        {
            using Stream stream = part.Open();
            using MemoryStream result = new();
            // The buffer is never larger than 81920 bytes, nor larger than the limit itself.
            byte[] buffer = new byte[(int)Math.Min(limit, 81920)];
            // Reading stops at the limit or at the end of the stream, whichever comes first,
            // whatever size the entry declares.
            while (result.Length < limit)
            {
                int count = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, limit - result.Length));
                if (count == 0)
                {
                    break;
                }
                result.Write(buffer, 0, count);
            }
            return result.ToArray();
        }

        /// <summary>
        /// DrawingML pictures name their part through r:embed, VML image data through r:id.
        /// </summary>
        private static string? RelationshipId(XElement picture) => picture.Name == Drawing + "blip"
            ? (string?)picture.Attribute(Relationships + "embed")
            : (string?)picture.Attribute(Relationships + "id");

        // The block level texts of a body or a cell, in document order
        private IEnumerable<string> Lines(XElement container, int depth)
        {
            foreach (XElement child in Children(container, depth))
            {
                // Cancellation is checked before each block, including the blocks inside table
                // cells.
                _cancellationToken.ThrowIfCancellationRequested();
                if (child.Name == Word + "p")
                {
                    string paragraph = ParagraphText(child);
                    if (!string.IsNullOrWhiteSpace(paragraph))
                    {
                        yield return paragraph;
                    }
                }
                else if (child.Name == Word + "tbl")
                {
                    // Rows and cells also go through Children, so rows and cells wrapped in
                    // content controls are read as well; only the cells themselves go one level
                    // deeper.
                    foreach (XElement row in Children(child, depth).Where(element => element.Name == Word + "tr"))
                    {
                        List<string> cells = Children(row, depth).Where(element => element.Name == Word + "tc").Select(cell => CellText(cell, depth)).ToList();
                        // A row is kept if at least one cell has text, so cells "a" and "" give "a
                        // | ".
                        if (cells.Exists(cell => cell.Length > 0))
                        {
                            yield return string.Join(" | ", cells);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A cell's blocks, and any line breaks inside them, become spaces, so each table row stays
        /// one line; Deeper bounds tables nested in cells.
        /// </summary>
        private string CellText(XElement cell, int depth) => string.Join(" ", Lines(cell, Deeper(depth))).ReplaceLineEndings(" ");

        // The text of a paragraph, in document order, with a picture marked in place of every shown picture
        private string ParagraphText(XElement paragraph)
        {
            StringBuilder text = new();
            // Descendants also finds runs inside hyperlinks, insertions and similar wrappers;
            // IsShown removes the hidden ones.
            foreach (XElement run in paragraph.Descendants(Word + "r").Where(IsShown))
            {
                foreach (XElement element in run.Elements())
                {
                    if (element.Name == Word + "t")
                    {
                        // Only the element's direct text nodes are joined, so a w:t with no text
                        // adds nothing.
                        text.Append(string.Concat(element.Nodes().OfType<XText>().Select(node => node.Value)));
                    }
                    else if (element.Name == Word + "tab")
                    {
                        text.Append('\t');
                    }
                    else if (element.Name == Word + "noBreakHyphen")
                    {
                        text.Append('-');
                    }
                    else if (element.Name == Word + "br" || element.Name == Word + "cr")
                    {
                        text.Append('\n');
                    }
                    else if (element.Name == Word + "drawing" || element.Name == Word + "pict" || element.Name == Word + "object" || element.Name == Compatibility + "AlternateContent")
                    {
                        // The marks of all pictures inside this drawing, picture, object or
                        // alternate content go in at the picture's place in the text.
                        text.Append(PictureMarks(run, element));
                    }
                }
            }
            // A paragraph with numbering properties and some text gets a "- " prefix; an empty
            // numbered paragraph stays empty and is dropped by Lines.
            return paragraph.Element(Word + "pPr")?.Element(Word + "numPr") is not null && text.Length > 0 ? "- " + text : text.ToString();
        }

        // The pictures of an element that lies directly in this run, where every picture is met once even when a fallback repeats it
        private string PictureMarks(XElement run, XElement element) => (from node in element.Descendants()
            where (node.Name == Drawing + "blip" || node.Name == Vml + "imagedata")
                && node.Ancestors(Word + "r").First() == run && !node.Ancestors(Compatibility + "Fallback").Any()
            select Mark(RelationshipId(node))).Aggregate(new StringBuilder(), (text, mark) => text.Append(mark)).ToString();

        /// <summary>
        /// The mark of a picture by its relationship id: a picture part is read once, at most one byte past what the
        /// budget still allows, and a picture without a part in the package is marked as one that cannot be used
        /// </summary>
        private string Mark(string? relationshipId)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            // A missing id, an id absent from the relationships, or a target with no entry in the
            // archive all give the unusable-picture text.
            if (relationshipId is null
                || !_pictureParts.TryGetValue(relationshipId, out string partName)
                || _archive.GetEntry(partName) is not { } part)
            {
                return _images.MarkUnsupported();
            }
            // A part referenced again (a repeated picture) leaves no second mark.
            if (!_markedParts.Add(partName))
            {
                return "";
            }
            // With 100 bytes left, a 150-byte picture is read as 101 bytes, so the collector sees
            // more than the budget and rejects it without reading the whole part.
            return _images.Mark(ReadLimited(part, _images.RemainingBytes + 1));
        }

        private readonly ZipArchive _archive;
        private readonly ConstantDictionary<string, string> _pictureParts;
        private readonly DocumentImageCollector _images;
        private readonly CancellationToken _cancellationToken;
        /// <summary>
        /// Keyed by resolved part name, so two relationship ids that point to one part give one
        /// mark; identical bytes in different parts are caught by the collector's hash check
        /// instead.
        /// </summary>
        private readonly HashSet<string> _markedParts = new(StringComparer.Ordinal);
    }

    /// <summary>
    /// Compared with ordinal equality against the Type attribute of the package relationships.
    /// </summary>
    private const string MainPartRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
    private const int MaxDepth = 64;

    /// <summary>
    /// Element and attribute names are matched by namespace and local name, so prefixes in the file
    /// do not matter.
    /// </summary>
    private static readonly XNamespace Word = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
    private static readonly XNamespace Compatibility = "http://schemas.openxmlformats.org/markup-compatibility/2006";
    private static readonly XNamespace PackageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";
    private static readonly XNamespace Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    private static readonly XNamespace Drawing = "http://schemas.openxmlformats.org/drawingml/2006/main";
    private static readonly XNamespace Vml = "urn:schemas-microsoft-com:vml";

    /// <summary>
    /// These settings are kept to build a fresh collector and text limit on each read.
    /// </summary>
    private readonly AttachedImageTexts _texts;
    private readonly long _maxImageBytes;
    private readonly long _maxImagePixels;
    private readonly long _maxUnpackedBytes;
    private readonly int _maxCharacters;
}
