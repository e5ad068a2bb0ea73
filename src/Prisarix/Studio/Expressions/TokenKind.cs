namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Виды лексем выражения.
    /// </summary>
    enum TokenKind
    {
        /// <summary>Конец текста</summary>
        EOF_SYM,
        /// <summary>Имя переменной в угловых скобках: &lt;Name&gt;</summary>
        IDENT,
        /// <summary>Целое число</summary>
        INT_CON,
        /// <summary>Вещественное число</summary>
        REAL_CON,
        /// <summary>Строка в кавычках</summary>
        STRING_CON,
        /// <summary>+</summary>
        PLUS,
        /// <summary>-</summary>
        MINUS,
        /// <summary>*</summary>
        TIMES,
        /// <summary>/</summary>
        DIV,
        /// <summary>%</summary>
        MOD,
        /// <summary>++</summary>
        INC,
        /// <summary>--</summary>
        DEC,
        /// <summary>==</summary>
        EQ,
        /// <summary>!=</summary>
        NEQ,
        /// <summary>&lt;</summary>
        LT,
        /// <summary>&gt;</summary>
        GT,
        /// <summary>&lt;=</summary>
        LTE,
        /// <summary>&gt;=</summary>
        GTE,
        /// <summary>! (отрицание)</summary>
        NOT,
        /// <summary>&amp; (побитовое и)</summary>
        AND,
        /// <summary>&amp;&amp; (логическое и)</summary>
        B_AND,
        /// <summary>|| (логическое или)</summary>
        OR,
        /// <summary>?</summary>
        QUESTION_MARK,
        /// <summary>:</summary>
        COLON,
        /// <summary>(</summary>
        LPAR,
        /// <summary>)</summary>
        RPAR,
        /// <summary>Нераспознанный символ</summary>
        NOSYM,
    }
}
