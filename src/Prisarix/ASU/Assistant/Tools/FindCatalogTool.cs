/*
 * Searches the catalog databases for device records and returns a page of item views, or hints on
 * why nothing matched. Run checks the limit, picks tables by kind, builds one query and splits the
 * signal type into words. It then streams every table of every database through that query and
 * keeps records with a matching port kind. Items are collected until the limit is met, and the
 * truncation flag is raised only when one more hit exists. The hints come from NotesOf and are
 * built only when the result is empty.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools
{
    /// <summary>Find devices in databases.</summary>
    public static class FindCatalogTool
    {
        /// <summary>The most records one call lists.</summary>
        public const int MaxLimit = 100;

        public static FindCatalogResult Run(AssistantContext context, FindCatalogArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            var p_Paging = args;
            int v_Limit = p_Paging.Limit;

            // Limits of 0 or 101 are rejected here, so the loop below always has a positive page
            // size.
            if (v_Limit is < 1 or > MaxLimit)
            {
                throw new ToolFailure("invalid_argument",
                    $"Limit {p_Paging.Limit} is out of 1..{MaxLimit}");
            }

            ImmutableArray<CatalogTable> v_Tables = TablesOf(p_Paging.Kind);
            CatalogQuery v_Query = CatalogQuery.Of(p_Paging.Query, p_Paging.Manufacturer);
            ImmutableArray<string> v_SignalWords = CatalogText.Words(p_Paging.SignalType);

            // The order is databases first, then tables within each database, then hits in the
            // order each search returns them. An empty signal word list keeps every record. The
            // chain is lazy, so LINQ pulls no further hits once the loop returns.
            IEnumerable<CatalogRecord> v_Hits = context.Catalog.Bases
                .SelectMany(b_Source => v_Tables.AsEnumerable()
                    .SelectMany(b_Table => b_Source.Search(b_Table, v_Query)
                        .Select(b_Entry => new CatalogRecord(b_Source, b_Table, b_Entry))))
                .Where(b_Record => v_SignalWords.IsEmpty || HasPort(b_Record, v_SignalWords));

            ImmutableArray<CatalogItemView>.Builder v_Items = ImmutableArray.CreateBuilder<CatalogItemView>();

            // The limit is checked before a hit is added, so reaching it alone does not mark the
            // page as truncated. With limit 2, three hits give two items and true, but exactly two
            // hits end the loop and give false.
            foreach (CatalogRecord v_Hit in v_Hits)
            {
                if (v_Items.Count == p_Paging.Limit)
                {
                    return new FindCatalogResult(v_Items.ToImmutable(), true, ImmutableArray<string>.Empty);
                }

                v_Items.Add(ItemOf(v_Hit));
            }

            bool v_Empty = v_Items.Count == 0;

            // Notes appear only on an empty result. A full or truncated page carries none, even
            // when filters were given.
            return new FindCatalogResult(v_Items.ToImmutable(), false,
                v_Empty ? NotesOf(context.Catalog, p_Paging, v_SignalWords) : ImmutableArray<string>.Empty);
        }

        /// <summary>
        /// Builds one hint for each filter that may have excluded everything: a query of several
        /// words, a signal type and a manufacturer. When none of these applies, the list is empty.
        /// </summary>
        private static ImmutableArray<string> NotesOf(
            ICatalog p_Catalog,
            FindCatalogArgs p_Paging,
            ImmutableArray<string> p_SignalWords)
        {
            ImmutableArray<string>.Builder v_Notes = ImmutableArray.CreateBuilder<string>();

            if (CatalogText.Words(p_Paging.Query).Length > 1)
            {
                v_Notes.Add(
                    "A record is found only when its texts hold every word of query: give fewer words");
            }

            if (!p_SignalWords.IsEmpty)
            {
                v_Notes.Add(
                    "signalType '" + p_Paging.SignalType?.Trim() +
                    "' keeps the records with a kind of port that holds all its words: give the words of one" +
                    " kind, such as DI, AI 4-20 mA or RS-485");
            }

            if (!string.IsNullOrWhiteSpace(p_Paging.Manufacturer))
            {
                v_Notes.Add(
                    "manufacturer '" + p_Paging.Manufacturer.Trim() +
                    "' keeps the records whose maker, database title or database file holds it; the databases" +
                    " are " + string.Join(", ", p_Catalog.Bases.Select(b_Base => b_Base.Name)));
            }

            return v_Notes.ToImmutable();
        }

        private static bool HasPort(CatalogRecord p_Record, ImmutableArray<string> p_SignalWords)
        {
            // Keeps the record when any port kind of its table has a folded title containing every
            // signal word, for example a port titled "AI 4-20 mA" for the words of "ai 4-20".
            return p_Record.Table.PortKinds(p_Record.Record).Any(b_Port =>
                CatalogText.HasAll(CatalogText.Fold(b_Port.Title), p_SignalWords));
        }

        private static ImmutableArray<CatalogTable> TablesOf(string? p_Kind)
        {
            // A null or blank kind searches all tables rather than failing.
            if (!string.IsNullOrWhiteSpace(p_Kind))
            {
                return CatalogTable.OfKind(p_Kind);
            }

            return CatalogTable.All;
        }

        private static CatalogItemView ItemOf(CatalogRecord p_Record)
        {
            return new CatalogItemView(
                p_Record.Ref.ToString(),
                p_Record.Table.Kind,
                p_Record.Table.Subtype(p_Record.Record),
                p_Record.Record.DbName ?? string.Empty,
                p_Record.Table.Naming(p_Record.Record),
                p_Record.Manufacturer,
                p_Record.Table.Summary(p_Record.Record));
        }
    }
}
