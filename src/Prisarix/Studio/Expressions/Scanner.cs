/*
 * Turns a character stream into Token objects for the expression parser, using a hand-coded state
 * machine. Init reads the first character and switches to UTF8Buffer when a UTF-8 byte order mark
 * is present; NextCh then keeps ch, pos, line and col in step with the buffer. NextToken skips
 * whitespace and picks a start state from the static start table by the current character. It then
 * follows goto chains between states until no state accepts the next character, and that state
 * fixes the TokenKind. Scan and Peek share a linked list of tokens already read, so a caller can
 * look ahead any distance and later consume the same tokens in order.
 */
using System;
using System.Collections;
using System.IO;

namespace Prisarix.Studio.Expressions
{
    class Scanner
    {

        const char EOL = '\n';
        /// <summary>
        /// Peek passes over token kinds numbered above this.
        /// </summary>
        const int MaxT = 24;

        /// <summary>
        /// Keys are character codes and values are start states for NextToken; a character with no
        /// key starts in state 0 and becomes a one-character NOSYM token.
        /// </summary>
        static readonly Hashtable start;	// maps first token character to start state

        Buffer buffer; // scanner buffer

        Token currentToken;   // current token
        int ch;           // current input character
        int pos;          // byte position of current character
        int col;          // column number of current character
        int line;         // line number of current character
        int oldEols;
        Token peekToken;  // current peek token
        char[] _tval = new char[128]; // token text used in NextToken(), dynamically enlarged
        int tlen;         // length of current token

        /// <summary>
        /// Scan moves this forward and Peek appends behind it, so it points at the last token Scan
        /// returned from the list, or at the dummy before the first.
        /// </summary>
        Token tokens;     // list of tokens already peeked (first token is a dummy)

        static Scanner()
        {
            start = new Hashtable(128);
            // Every code in this range starts state 27, the integer and real literal path.
            for (int i = 48; i <= 57; ++i) start[i] = 27;
            start[60] = 28;
            start[46] = 3;
            start[34] = 10;
            start[64] = 11;
            start[38] = 37;
            start[45] = 29;
            start[47] = 15;
            start[61] = 16;
            start[62] = 30;
            start[43] = 31;
            start[40] = 20;
            start[33] = 32;
            start[124] = 23;
            start[41] = 25;
            start[42] = 26;
            start[37] = 36;
            start[63] = 40;
            start[58] = 41;
            // Key 65536 is outside the char range and maps to state -1, which NextToken reports as
            // EOF_SYM.
            start[65536] = -1;
        }

        public Scanner(String fileName)
        {
            try
            {
                // FileShare.Read lets other readers open the file while it is scanned; any
                // IOException, a missing file included, is rethrown as FatalErrorException.
                Stream stm = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
                buffer = new Buffer(stm, false);
                Init();
            }
            catch (IOException)
            {
                throw new FatalErrorException("Cannot open file " + fileName);
            }
        }

        public Scanner(Stream s)
        {
            buffer = new Buffer(s, true);
            Init();
        }

        /// <summary>
        /// Must run before any token is read: it primes ch with the first character, so NextToken
        /// always starts with a character in hand.
        /// </summary>
        void Init()
        {
            // pos starts at -1 and col at 0, so the first NextCh call sets them to the first
            // character's offset and column 1.
            pos = -1;
            line = 1;
            col = 0;
            oldEols = 0;
            NextCh();
            // Only a leading EF triggers the check; EF followed by anything other than BB BF
            // aborts with FatalErrorException instead of being scanned as text.
            if (ch == 0xEF)
            { // check optional byte order mark for UTF-8
                NextCh(); int ch1 = ch;
                NextCh(); int ch2 = ch;
                if (ch1 != 0xBB || ch2 != 0xBF)
                {
                    throw new FatalErrorException(String.Format("illegal byte order mark: EF {0,2:X} {1,2:X}", ch1, ch2));
                }
                // From here on ch holds decoded code points; col is reset so the mark does not
                // count as columns.
                buffer = new UTF8Buffer(buffer); col = 0;
                NextCh();
            }
            // Both list pointers start at the same empty dummy token, which Scan and Peek step
            // past.
            peekToken = tokens = new Token();
        }

        /// <summary>
        /// pos is taken before the read, so it is the offset where the new ch starts.
        /// </summary>
        void NextCh()
        {
            // Queued end-of-line characters are replayed before any further input is read, and the
            // position counters stay unchanged for them.
            if (oldEols > 0) { ch = EOL; oldEols--; }
            else
            {
                pos = buffer.Pos;
                // buffer reads unicode chars, if UTF8 has been detected
                ch = buffer.Read(); col++;
                // replace isolated '\r' by '\n' in order to make
                // eol handling uniform across Windows, Unix and Mac
                if (ch == '\r' && buffer.Peek() != '\n') ch = EOL;
                // A lone '\r' was turned into EOL above and counts as a line break here, while the
                // '\r' of a CRLF pair stays '\r', so only the following '\n' advances line and
                // resets col.
                if (ch == EOL) { line++; col = 0; }
            }

        }

        /// <summary>
        /// Appends ch to the token text and moves to the next character; every state transition in
        /// NextToken goes through here.
        /// </summary>
        void AddCh()
        {
            // Capacity doubles before the write, so a token of any length fits; for example, the
            // 129th character turns the 128-slot array into 256 slots.
            if (tlen >= _tval.Length)
            {
                char[] newBuf = new char[2 * _tval.Length];
                Array.Copy(_tval, 0, newBuf, 0, _tval.Length);
                _tval = newBuf;
            }
            // At the end of input nothing is appended and the scanner does not advance, so ch
            // stays at the end marker.
            if (ch != Buffer.EOF)
            {
                _tval[tlen++] = (char)ch;
                NextCh();
            }

        }
        /// <summary>
        /// Reads exactly one token starting at ch and leaves ch on the first character after it,
        /// which is where the next call begins.
        /// </summary>
        Token NextToken()
        {
            while (ch == ' ' || ch >= 9 && ch <= 10 || ch == 13) NextCh();

            // The position fields are captured after whitespace is skipped, so they point at the
            // token's first character.
            currentToken = new Token();
            currentToken.pos = pos;
            currentToken.col = col;
            currentToken.line = line;

            int state;
            if (start.ContainsKey(ch))
            {
                state = (int)start[ch];
            }
            else
            {
                state = 0;
            }
            // The first character is always consumed here, before the switch, which is why states
            // -1 and 0 need no further NextCh.
            tlen = 0; AddCh();

            switch (state)
            {
                // At the end of input AddCh stored nothing, so an EOF_SYM token has an empty val.
                case -1:
                    {
                        currentToken.kind = TokenKind.EOF_SYM; break;
                    } // NextCh already done
                case 0:
                    {
                        currentToken.kind = TokenKind.NOSYM; break;
                    } // NextCh already done
                // Reached only from state 28 or from itself: letters, digits, dots and underscores
                // repeat, and only a closing '>' makes an IDENT. Anything else, end of input
                // included, gives NOSYM with the text read so far.
                case 1:
                    if (ch == '.' || ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z') { AddCh(); goto case 1; }
                    else if (ch == '>') { AddCh(); goto case 2; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 2:
                    {
                        currentToken.kind = TokenKind.IDENT; break;
                    }
                // A literal that starts in state 3 needs at least one digit next; state 4 then
                // takes more digits and an optional exponent.
                case 3:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 4; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 4:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 4; }
                    else if (ch == 'E' || ch == 'e') { AddCh(); goto case 5; }
                    else { currentToken.kind = TokenKind.REAL_CON; break; }
                // After 'E' or 'e', an optional sign and then at least one digit must follow; a
                // bare exponent marker yields NOSYM.
                case 5:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 7; }
                    else if (ch == '+' || ch == '-') { AddCh(); goto case 6; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 6:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 7; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 7:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 7; }
                    else { currentToken.kind = TokenKind.REAL_CON; break; }
                // Reached from integer digits followed by '.', and at least one digit must follow.
                // For example, 12.5 ends in state 9 as REAL_CON, while 12. followed by a space is
                // NOSYM with val "12.".
                case 8:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 9; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 9:
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 9; }
                    else { currentToken.kind = TokenKind.REAL_CON; break; }
                // Body of a regular string: any character except codes 10 and 13, '"' and '\\'
                // repeats. A '"' closes the string as STRING_CON, '\\' hands off to state 33 for
                // one escape, and a line break or end of input leaves NOSYM.
                case 10:
                    if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) { AddCh(); goto case 10; }
                    else if (ch == '"') { AddCh(); goto case 13; }
                    else if (ch == '\\') { AddCh(); goto case 33; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                // The state-11 start character must be followed directly by '"', otherwise the
                // token is NOSYM.
                case 11:
                    if (ch == '"') { AddCh(); goto case 12; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                // Takes every character except '"', line breaks included, with no escape handling;
                // a '"' moves to state 34.
                case 12:
                    if (ch <= '!' || ch >= '#' && ch <= 65535) { AddCh(); goto case 12; }
                    else if (ch == '"') { AddCh(); goto case 34; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 13:
                    {
                        currentToken.kind = TokenKind.STRING_CON; break;
                    }
                case 14:
                    {
                        currentToken.kind = TokenKind.DEC; break;
                    }
                case 15:
                    {
                        currentToken.kind = TokenKind.DIV; break;
                    }
                case 16:
                    // The state-16 start character is only valid when '=' follows, giving EQ;
                    // alone it is NOSYM.
                    if (ch == '=') { AddCh(); goto case 17; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 17:
                    {
                        currentToken.kind = TokenKind.EQ; break;
                    }
                case 18:
                    {
                        currentToken.kind = TokenKind.GTE; break;
                    }
                case 19:
                    {
                        currentToken.kind = TokenKind.INC; break;
                    }
                case 20:
                    {
                        currentToken.kind = TokenKind.LPAR; break;
                    }
                case 21:
                    {
                        currentToken.kind = TokenKind.LTE; break;
                    }
                case 22:
                    {
                        currentToken.kind = TokenKind.NEQ; break;
                    }
                case 23:
                    // The state-23 start character must be followed by '|' to form OR; alone it is
                    // NOSYM.
                    if (ch == '|') { AddCh(); goto case 24; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                case 24:
                    {
                        currentToken.kind = TokenKind.OR; break;
                    }
                case 25:
                    {
                        currentToken.kind = TokenKind.RPAR; break;
                    }
                case 26:
                    {
                        currentToken.kind = TokenKind.TIMES; break;
                    }
                case 27:
                    // Integer digits repeat, and a '.' switches to the fraction states 8 and 9.
                    // For example, 42 is INT_CON and 4.2 is REAL_CON.
                    if (ch >= '0' && ch <= '9') { AddCh(); goto case 27; }
                    else if (ch == '.') { AddCh(); goto case 8; }
                    else { currentToken.kind = TokenKind.INT_CON; break; }
                // After the state-28 start character, a letter or underscore begins an identifier
                // in state 1, '=' gives LTE, and anything else leaves LT. This is the only way
                // into state 1, so LT followed directly by a letter is never scanned as a
                // comparison.
                case 28:
                    if (ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z') { AddCh(); goto case 1; }
                    else if (ch == '=') { AddCh(); goto case 21; }
                    else { currentToken.kind = TokenKind.LT; break; }
                // Two-character operators are matched greedily: a matching second character always
                // wins over two one-character tokens.
                case 29:
                    if (ch == '-') { AddCh(); goto case 14; }
                    else { currentToken.kind = TokenKind.MINUS; break; }
                case 30:
                    if (ch == '=') { AddCh(); goto case 18; }
                    else { currentToken.kind = TokenKind.GT; break; }
                case 31:
                    if (ch == '+') { AddCh(); goto case 19; }
                    else { currentToken.kind = TokenKind.PLUS; break; }
                case 32:
                    if (ch == '=') { AddCh(); goto case 22; }
                    else { currentToken.kind = TokenKind.NOT; break; }
                case 33:
                    // Only the listed characters are accepted after '\\'; any other ends the
                    // attempt as NOSYM. The escape stays raw in val and is not decoded.
                    if (ch == '"' || ch == '\'' || ch == '0' || ch == '\\' || ch >= 'a' && ch <= 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v') { AddCh(); goto case 10; }
                    else { currentToken.kind = TokenKind.NOSYM; break; }
                // A '"' right after a closing one is a doubled quote and continues the string in
                // state 12. Anything else finishes STRING_CON, with the outer quotes and any
                // doubled quotes left in val.
                case 34:
                    if (ch == '"') { AddCh(); goto case 12; }
                    else { currentToken.kind = TokenKind.STRING_CON; break; }
                case 35:
                    {
                        currentToken.kind = TokenKind.B_AND; break;
                    }
                case 36:
                    {
                        currentToken.kind = TokenKind.MOD; break;
                    }
                // If '&' follows, the token is B_AND; otherwise the single character is AND.
                case 37:
                    if (ch == '&') { AddCh(); goto case 35; }
                    else { currentToken.kind = TokenKind.AND; break; }
                case 40:
                    {
                        currentToken.kind = TokenKind.QUESTION_MARK; break;
                    }
                case 41:
                    {
                        currentToken.kind = TokenKind.COLON; break;
                    }

            }
            // val holds exactly the characters AddCh stored, so quotes and escape sequences appear
            // as written.
            currentToken.val = new String(_tval, 0, tlen);
            return currentToken;
        }

        public Token Scan()
        {
            if (tokens.next == null)
            {
                return NextToken();
            }
            else
            {
                peekToken = tokens = tokens.next;
                return tokens;
            }
        }

        /// <summary>
        /// Each call moves one token further ahead without consuming it, reading input only when
        /// the list runs out; ResetPeek restarts lookahead from the current token.
        /// </summary>
        public Token Peek()
        {
            do
            {
                if (peekToken.next == null)
                {
                    peekToken.next = NextToken();
                }
                peekToken = peekToken.next;
            } while ((int)peekToken.kind > MaxT); // skip pragmas

            return peekToken;
        }

        /// <summary>
        /// Tokens already read stay in the list, so Scan still returns them in order.
        /// </summary>
        public void ResetPeek()
        {
            peekToken = tokens;
        }
    }
}
