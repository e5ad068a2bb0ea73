/*
 * Decodes UTF-8 byte sequences from the wrapped Buffer into one code point per Read call; Scanner
 * switches to it after a byte order mark.
 */
using System;

namespace Prisarix.Studio.Expressions
{
	class UTF8Buffer: Buffer {
		public UTF8Buffer(Buffer b): base(b) {}

		public override int Read() {
			int ch;
			// Stray continuation bytes (10xxxxxx) are skipped until an ASCII byte, a lead byte or
			// end of input appears.
			do {
				ch = base.Read();
				// until we find a utf8 start (0xxxxxxx or 11xxxxxx)
			} while (ch >= 128 && ((ch & 0xC0) != 0xC0) && (ch != EOF));
			// The lead-byte tests run from the four-byte form down to the two-byte form, because a
			// four-byte lead also matches the shorter masks.
			if (ch < 128 || ch == EOF) {
				// nothing to do, first 127 chars are the same in ascii and utf8
				// 0xxxxxxx or end of file character
			} else if ((ch & 0xF0) == 0xF0) {
				// 11110xxx 10xxxxxx 10xxxxxx 10xxxxxx
				int c1 = ch & 0x07; ch = base.Read();
				int c2 = ch & 0x3F; ch = base.Read();
				int c3 = ch & 0x3F; ch = base.Read();
				int c4 = ch & 0x3F;
				ch = (((((c1 << 6) | c2) << 6) | c3) << 6) | c4;
			} else if ((ch & 0xE0) == 0xE0) {
				// 1110xxxx 10xxxxxx 10xxxxxx
				int c1 = ch & 0x0F; ch = base.Read();
				int c2 = ch & 0x3F; ch = base.Read();
				int c3 = ch & 0x3F;
				ch = (((c1 << 6) | c2) << 6) | c3;
			} else if ((ch & 0xC0) == 0xC0) {
				// 110xxxxx 10xxxxxx
				int c1 = ch & 0x1F; ch = base.Read();
				int c2 = ch & 0x3F;
				// For example, bytes C3 A9 give c1 = 0x03 and c2 = 0x29, so ch = (0x03 << 6) |
				// 0x29 = 0xE9.
				ch = (c1 << 6) | c2;
			}
			return ch;
		}
	}
}
