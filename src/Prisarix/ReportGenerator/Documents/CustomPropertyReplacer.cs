using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prisarix.ReportGenerator.Documents;

/// <summary>
/// Replaces a custom property name with its value in the main body, every header and every footer
/// of an open document, both as plain text and as the cached result of DOCPROPERTY fields.
/// </summary>
public sealed class CustomPropertyReplacer
{
    private readonly WordprocessingDocument _wordprocessingDocument;

    public CustomPropertyReplacer(WordprocessingDocument document)
    {
        _wordprocessingDocument = document;
    }

    public void ReplaceCustomPropertyField(string name, string value)
    {
        // The main part is added before the null check, and a null entry is then skipped in the
        // loop by the root check.
        var headerAndFooterParts = new List<OpenXmlPart>() { _wordprocessingDocument.MainDocumentPart };

        if (_wordprocessingDocument.MainDocumentPart != null)
        {
            headerAndFooterParts.AddRange(_wordprocessingDocument.MainDocumentPart.HeaderParts);
            headerAndFooterParts.AddRange(_wordprocessingDocument.MainDocumentPart.FooterParts);
        }

        foreach (var part in headerAndFooterParts)
        {
            var root = part?.RootElement;
            if (root == null)
            {
                continue;
            }

            // ToList takes a snapshot of the paragraphs before their texts are rewritten.
            foreach (var paragraph in root.Descendants<Paragraph>().ToList())
            {
                ReplaceTextInParagraph(paragraph, name, value);
            }

            // Runs after the paragraph rewrite, which leaves the field markers and codes in
            // place; only fields whose begin, code and separate markers are sibling runs are
            // found here.
            ReplaceDocPropertyFieldValues(name, value, root);
            ReplaceTextOccurrences(name, value, root);
        }
    }

    private void ReplaceDocPropertyFieldValues(
        string name,
        string value,
        OpenXmlPartRootElement root)
    {
        // Matching on the field code ignores case and takes the whole name after DOCPROPERTY, bare
        // or quoted, so "Date" does not match a field of "DateSigned".
        var docPropertyFields = root.Descendants<FieldChar>()
            .Where(f => f.FieldCharType == FieldCharValues.Begin).ToList();


        foreach (var fieldBegin in docPropertyFields)
        {
            var fieldCodeRun = fieldBegin?.Parent?.ElementsAfter()
                .OfType<Run>()
                .FirstOrDefault(r => r.GetFirstChild<FieldCode>() != null);

            var fieldCode = fieldCodeRun?.GetFirstChild<FieldCode>();

            if (fieldCode == null ||
                !Regex.IsMatch(fieldCode.Text, @"DOCPROPERTY\s+(""" + Regex.Escape(name) + @"""|" + Regex.Escape(name) + @")(\s|$)", RegexOptions.IgnoreCase))
            {
                continue;
            }


            // Only the cached result between the separate and end markers is replaced, and the
            // field code is left as it is, so updating fields recomputes the same field. The
            // markers sit inside the runs that follow the code run.
            var fieldSeparate = fieldCodeRun!.ElementsAfter().OfType<Run>().SelectMany(r => r.Elements<FieldChar>())
                .FirstOrDefault(f => f.FieldCharType == FieldCharValues.Separate);

            if (fieldSeparate == null)
            {
                continue;
            }

            var runs = GetRuns(fieldSeparate);

            CLearRuns(runs);
            InsertInFirstRun(value, runs);
        }
    }

    /// <summary>
    /// Collects the runs that follow the run of the separate marker, up to and including the run of
    /// the end marker. The loop also stops when it runs past the last sibling.
    /// </summary>
    private static List<Run> GetRuns(FieldChar fieldSeparate)
    {
        var runs = new List<Run>();
        OpenXmlElement? next = fieldSeparate.Parent;

        while (next is not null && !(next.GetFirstChild<FieldChar>() is { FieldCharType: not null } endChar && endChar.FieldCharType.Value == FieldCharValues.End))
        {
            next = next.NextSibling();
            if (next is Run run)
            {
                runs.Add(run);
            }
        }

        return runs;
    }

    private static void CLearRuns(List<Run> runs)
    {
        foreach (var run in runs)
        {
            var text = run?.GetFirstChild<Text>();

            if (text != null)
            {
                text.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The whole value goes into the first run's text and the other runs stay empty, so the result
    /// keeps the first run's formatting. If that run has no Text child, nothing is written.
    /// </summary>
    private static void InsertInFirstRun(string value, IReadOnlyList<Run> runs)
    {
        if (runs.Count > 0)
        {
            var firstText = runs[0]?.GetFirstChild<Text>();

            if (firstText != null)
            {
                firstText.Text = value;
            }
        }
    }

    private void ReplaceTextOccurrences(string name, string value, OpenXmlPartRootElement root)
    {
        // Ordinal and case-sensitive, unlike the field-code match above, and it only finds a name
        // that sits inside a single Text element.
        var texts = root.Descendants<Text>().WhereNotNull()
            .Where(t => t.Text.Contains(name, StringComparison.Ordinal)).ToList();

        Guard.ThrowIf.Variable.IsNull(texts, nameof(texts));

        foreach (var text in texts)
        {
            Guard.ThrowIf.Variable.IsNull(text, nameof(text));
            text.Text = text.Text.Replace(name, value);
        }
    }

    /// <summary>
    /// Joins the text of all runs so that a name split across several runs still matches. Only the
    /// text of the name changes; the runs keep their formatting and their other content, such as
    /// breaks, tabs, pictures or field characters.
    /// </summary>
    private static void ReplaceTextInParagraph(Paragraph paragraph, string name, string value)
    {
        // An empty name would match every paragraph, so it is skipped.
        if (paragraph == null || string.IsNullOrEmpty(name))
        {
            return;
        }

        var runs = paragraph.Elements<Run>().ToList();
        var allTextElements = runs.WhereNotNull().SelectMany(r => r.Elements<Text>()).ToList();

        if (!allTextElements.Any())
        {
            return;
        }

        var combinedText = string.Concat(allTextElements.WhereNotNull().Select(t => t.Text));

        if (!combinedText.Contains(name, StringComparison.Ordinal))
        {
            return;
        }

        // Occurrences as string.Replace finds them: left to right, none overlapping.
        var starts = new List<int>();
        for (var i = combinedText.IndexOf(name, StringComparison.Ordinal); i >= 0; i = combinedText.IndexOf(name, i + name.Length, StringComparison.Ordinal))
        {
            starts.Add(i);
        }

        // The value goes into the Text element where an occurrence starts and the rest of the
        // name is cut from the elements it runs on into; the runs and their other content stay.
        var offset = 0;
        foreach (var text in allTextElements)
        {
            var from = offset;
            offset += text.Text.Length;
            text.Text = string.Concat(text.Text.Select((c, i) => starts.Contains(from + i) ? value
                : starts.Any(s => s < from + i && from + i < s + name.Length) ? string.Empty : c.ToString()));
        }
    }
}
