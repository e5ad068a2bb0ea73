using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Prisarix.CAE.Report.Specification
{
    /// <summary>
    /// Письмо, которое передаётся почтовому клиенту по умолчанию через Simple MAPI: клиент
    /// открывает окно нового письма с получателями, темой, текстом и вложениями, и пользователь
    /// сам отправляет его.
    /// </summary>
    public sealed class MAPI
    {
        private const int MapiLogonUi = 0x00000001;
        private const int MapiDialog = 0x00000008;
        private const int MapiTo = 1;
        private const int MapiCc = 2;
        private const int SuccessSuccess = 0;
        private const int MapiUserAbort = 1;

        private readonly List<MapiRecipDesc> _recipients = new List<MapiRecipDesc>();
        private readonly List<string> _attachments = new List<string>();

        /// <summary>
        /// Тема письма.
        /// </summary>
        public string Subject { get; set; } = string.Empty;

        /// <summary>
        /// Текст письма.
        /// </summary>
        public string Body { get; set; } = string.Empty;

        /// <summary>
        /// Код возврата последнего вызова MAPISendMail (0 – успех, 1 – отменено пользователем).
        /// </summary>
        public int LastError { get; private set; }

        /// <summary>
        /// Добавляет получателя в поле «Кому».
        /// </summary>
        public bool AddRecipientTo(string email) => AddRecipient(email, MapiTo);

        /// <summary>
        /// Добавляет получателя в поле «Копия».
        /// </summary>
        public bool AddRecipientCc(string email) => AddRecipient(email, MapiCc);

        /// <summary>
        /// Добавляет файл во вложения.
        /// </summary>
        public void AddAttachment(string path)
        {
            if (!string.IsNullOrEmpty(path))
                _attachments.Add(path);
        }

        /// <summary>
        /// Открывает письмо в почтовом клиенте по умолчанию. Вызывается в STA-потоке.
        /// </summary>
        public void SendMail()
        {
            var message = new MapiMessage
            {
                Subject = Subject,
                NoteText = Body
            };

            IntPtr recipients = IntPtr.Zero;
            IntPtr files = IntPtr.Zero;
            try
            {
                recipients = AllocRecipients(out int recipientCount);
                message.Recips = recipients;
                message.RecipCount = recipientCount;

                files = AllocAttachments(out int fileCount);
                message.Files = files;
                message.FileCount = fileCount;

                LastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
            }
            finally
            {
                FreeArray<MapiRecipDesc>(recipients, message.RecipCount);
                FreeArray<MapiFileDesc>(files, message.FileCount);
            }
        }

        /// <summary>
        /// True, если письмо передано клиенту или пользователь сам закрыл окно письма.
        /// </summary>
        public bool IsSucceeded => LastError == SuccessSuccess || LastError == MapiUserAbort;

        private bool AddRecipient(string email, int howTo)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            _recipients.Add(new MapiRecipDesc
            {
                RecipClass = howTo,
                Name = email,
                Address = "SMTP:" + email
            });
            return true;
        }

        private IntPtr AllocRecipients(out int count)
        {
            count = _recipients.Count;
            if (count == 0)
                return IntPtr.Zero;

            int size = Marshal.SizeOf(typeof(MapiRecipDesc));
            IntPtr block = Marshal.AllocHGlobal(count * size);
            for (int i = 0; i < count; i++)
                Marshal.StructureToPtr(_recipients[i], IntPtr.Add(block, i * size), false);

            return block;
        }

        private IntPtr AllocAttachments(out int count)
        {
            count = _attachments.Count;
            if (count == 0)
                return IntPtr.Zero;

            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            IntPtr block = Marshal.AllocHGlobal(count * size);
            for (int i = 0; i < count; i++)
            {
                var file = new MapiFileDesc
                {
                    // -1: the client places the attachment itself.
                    Position = -1,
                    Path = _attachments[i],
                    Name = Path.GetFileName(_attachments[i])
                };
                Marshal.StructureToPtr(file, IntPtr.Add(block, i * size), false);
            }

            return block;
        }

        private static void FreeArray<T>(IntPtr block, int count)
        {
            if (block == IntPtr.Zero)
                return;

            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
                Marshal.DestroyStructure(IntPtr.Add(block, i * size), typeof(T));

            Marshal.FreeHGlobal(block);
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private sealed class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationId;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EIDSize;
            public IntPtr EntryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string Path;
            public string Name;
            public IntPtr Type;
        }
    }
}
