using System;
using System.IO;

namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Входной буфер сканера: байты текста выражения с позицией чтения. Поток читается целиком
    /// при создании буфера (выражения короткие); поток, не переданный пользователем, закрывается.
    /// </summary>
    class Buffer
    {
        /// <summary>
        /// Значение, которое <see cref="Read"/> и <see cref="Peek"/> возвращают в конце текста:
        /// больше любого символа.
        /// </summary>
        public const int EOF = char.MaxValue + 1;

        private readonly byte[] _data;
        private int _pos;

        public Buffer(Stream stream, bool isUserStream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                _data = memory.ToArray();
            }

            if (!isUserStream)
            {
                stream.Dispose();
            }
        }

        /// <summary>
        /// Буфер над теми же данными и в той же позиции, что <paramref name="buffer"/>.
        /// </summary>
        protected Buffer(Buffer buffer)
        {
            _data = buffer._data;
            _pos = buffer._pos;
        }

        /// <summary>
        /// Позиция следующего байта.
        /// </summary>
        public int Pos
        {
            get => _pos;
            set
            {
                if (value < 0 || value > _data.Length)
                {
                    throw new FatalErrorException("buffer out of bounds access, position: " + value);
                }

                _pos = value;
            }
        }

        /// <summary>
        /// Следующий байт или <see cref="EOF"/>.
        /// </summary>
        public virtual int Read()
        {
            return _pos < _data.Length ? _data[_pos++] : EOF;
        }

        /// <summary>
        /// Следующий символ без продвижения позиции.
        /// </summary>
        public int Peek()
        {
            var current = _pos;
            var ch = Read();
            _pos = current;
            return ch;
        }

        /// <summary>
        /// Текст между позициями <paramref name="beg"/> и <paramref name="end"/>.
        /// </summary>
        public string GetString(int beg, int end)
        {
            var length = Math.Max(0, Math.Min(end, _data.Length) - beg);
            return length == 0 ? string.Empty : System.Text.Encoding.UTF8.GetString(_data, beg, length);
        }
    }
}
