/*
 * Carries one scanned token's kind, text and source position, and links to the next token so
 * Scanner can keep its lookahead list.
 */
namespace Prisarix.Studio.Expressions
{
    class Token
    {
        public TokenKind kind;    // token kind
        public int pos;           // token position in bytes in the source text (starting at 0)
        public int col;           // token column (starting at 1)
        public int line;          // token line (starting at 1)
        public string val;        // token value
        public Token next;        // Tokens are kept in linked list
    }
}
