/*
 * Lists cable lines, either all of them or those under one project element, optionally only the
 * lines that lack a cable. At most 50 lines are listed, with a hint when more exist. Each line
 * becomes a view with its marking, journal kind, cable text and numbered spans. When cable routes
 * are supplied, each span also gets its computed lengths, and the answer carries the routes' time.
 * Without routes, those lengths and the time are null.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Wiring;

namespace Prisarix.ASU.Assistant.Tools
{
    /// <summary>Wire cables and the routes they follow.</summary>
    public static class GetCablesTool
    {
        /// <summary>The most cable lines one answer lists.</summary>
        public const int MaxLines = 50;

        /// <summary>The decimals a length in metres keeps.</summary>
        private const int MetresDigits = 2;

        public static GetCablesResult Run(
            AssistantContext context,
            CableRoutes? routes,
            GetCablesArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            var v_Model = context.Model;

            // A blank element means the whole project. Otherwise ElementNumbers resolves the text
            // to an element of the model.
            var v_Element = string.IsNullOrWhiteSpace(args!.Element)
                ? null
                : ElementNumbers.Find(v_Model, args.Element);

            ImmutableArray<CableLine> v_Lines = v_Element == null
                ? v_Model.Cables.Lines()
                : v_Model.Cables.LinesUnder(v_Element);

            ImmutableArray<CableLine> v_Selected = args.WithoutCable
                ? v_Lines.Where(b_Line => b_Line.Cable == null).ToImmutableArray()
                : v_Lines;

            // Lines past the first 50 are dropped here. For example, 73 selected lines give 50
            // views and a note that 23 more exist.
            ImmutableArray<CableLineView> v_View = v_Selected.Take(MaxLines)
                .Select(b_Line => View(b_Line, routes)).ToImmutableArray();

            return new GetCablesResult(
                v_View,
                routes?.At.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                v_Selected.Length > MaxLines ? More(v_Selected.Length - MaxLines, v_Model, v_Element, args.WithoutCable) : null);
        }

        /// <summary>
        /// Builds the note for lines left out, offering a smaller part of the element and the
        /// withoutCable filter when it is not already in use. Null entries are dropped by OfType.
        /// When both are dropped, the note says the lines cannot be narrowed any further.
        /// </summary>
        private static string More(int p_Left, Prisarix.ASU.Core.ProjectModel.AsuProjectModel p_Model, Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement? p_Element, bool p_WithoutCable)
        {
            ImmutableArray<string> v_Manners = new[]
            {
                ElementNumbers.SmallerPartHint(p_Model, p_Element),
                p_WithoutCable ? null : "give withoutCable to list those without a cable",
            }.OfType<string>().ToImmutableArray();

            return v_Manners.IsEmpty
                ? $"{p_Left} more lines are not listed: the element holds no smaller part"
                : $"{p_Left} more lines: {string.Join(", or ", v_Manners)}";
        }

        private static CableLineView View(CableLine p_Line, CableRoutes? p_Routes)
        {
            string v_Marking = p_Line.Head.Marking;
            string v_Title = p_Line.Head.Title;
            // Any journal other than Interface is reported as "signal".
            string v_Journal = p_Line.Head.Journal == CableJournal.Interface ? "interface" : "signal";
            var p_Cable = p_Line.Cable;
            string? v_CableText = p_Cable == null ? null : LineCables.Describe(p_Cable);

            return new CableLineView(v_Marking, v_Title, v_Journal, v_CableText,
                p_Line.Spans.Select((b_Span, i_Number) => Run(p_Line.NumberOf(i_Number), b_Span, p_Routes)).ToImmutableArray());
        }

        private static CableRunView Run(string p_Number, CableSpan p_Span, CableRoutes? p_Routes)
        {
            // Without routes, the calculated length and the length with reserve are both null. A
            // manually set length is still shown.
            var v_Length = p_Routes?.LengthOf(p_Span.Key);

            return new CableRunView(p_Number, p_Span.From.Title, p_Span.To.Title,
                Metres(v_Length?.Metres),
                Metres(v_Length?.WithReserveMetres),
                p_Span.Manual.IsSet ? Metres(p_Span.Manual.Metres) : null,
                CableSpanStateNames.Name(p_Span.StateIn(p_Routes)));
        }

        /// <summary>
        /// Rounds to two decimals, so 12.3456 becomes 12.35. Null stays null.
        /// </summary>
        private static double? Metres(double? p_Metres)
        {
            return p_Metres == null ? null : Math.Round(p_Metres.Value, MetresDigits);
        }
    }
}
