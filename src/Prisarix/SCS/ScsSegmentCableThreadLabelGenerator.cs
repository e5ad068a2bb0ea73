/*
 * Builds the suffix that tells apart the cables of one segment, using two static settings: a dash
 * or dot separator, and a letter or numeric style. The letters are the 32 code points from 'а'
 * through 'я' minus the four excluded ones, which leaves 28. If a segment has more cables than
 * that, numbers are used even when the letter style is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
	public static class ScsSegmentCableThreadLabelGenerator
	{
		private static readonly List<char> SymbolCabelMarking = Enumerable.Range((int)'а', 32)
			.Select(c => (char)c)
			.Except(new[] {'ь', 'ъ', 'ы', 'й'}) // эти буковки нельзя
			.ToList();

		public static ScsSegmentCableSeparatorEnum SegmentCableSeparator { get; set; } = ScsSegmentCableSeparatorEnum.DASH;

		public static ScsSegmentCableThreadLabelEnum SegmentCableThreadLabel { get; set; } = ScsSegmentCableThreadLabelEnum.STRING;

		/// <summary>
		/// num is zero-based and must lie in [0, cableCount), otherwise an ArgumentException is
		/// thrown. For example, count 3 with letter style and num 1 gives "-б"; count 30 with num 0
		/// gives "-1".
		/// </summary>
		public static string GetThreadLabel(int num, int cableCount)
		{
			if (num < 0)
				throw new ArgumentException("num less than zero");
			if (num >= cableCount)
				throw new ArgumentException("num greater or equal cableCount");
			var separator = SegmentCableSeparator == ScsSegmentCableSeparatorEnum.DASH ? "-" : ".";
			string symbol;
			if (SegmentCableThreadLabel == ScsSegmentCableThreadLabelEnum.NUMERIC || SymbolCabelMarking.Count < cableCount)
				symbol = (num + 1).ToString();
			else
				symbol = GetMarkSymbol(num);
			return separator + symbol;
		}

		/// <summary>
		/// Maps a zero-based index to a letter from the list.
		/// </summary>
		private static string GetMarkSymbol(int cableNumber)
		{
			if (cableNumber < SymbolCabelMarking.Count)
				return SymbolCabelMarking[cableNumber].ToString();
			else
				return "." + cableNumber;
		}
	}
}
