/*
 * Builds a Simple MAPI message from a subject, body and file paths and passes it to MAPISendMail.
 * Attachments are marshaled into one unmanaged block holding a MapiFileDesc per file, and the
 * finally block frees each descriptor's strings and then the block, even when the call fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace allaVio.net
{
    /// <summary>
    /// A message handed to the system's mail client through Simple MAPI, with files attached.
    /// The client shows its compose window and logs on where it must.
    /// </summary>
    public class MapiMailMessage
    {
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        /// <summary>
        /// Fields follow the native MapiMessage layout in order; passed as a class, it is marshaled
        /// to the call as a pointer to that structure, and unset strings and pointers go as null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipientCount;
            public IntPtr Recipients;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        private string _subject;
        private string _body;

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
            Files = new List<string>();
        }

        public List<string> Files { get; private set; }

        public void ShowDialog()
        {
            MapiMessage message = new MapiMessage();
            message.Subject = _subject;
            message.NoteText = _body;

            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            message.FileCount = Files.Count;
            // Descriptor i sits at the block start plus i times size; with no files the pointer
            // stays zero and no block is allocated.
            message.Files = Files.Count > 0 ? Marshal.AllocHGlobal(size * Files.Count) : IntPtr.Zero;
            for (int i = 0; i < Files.Count; i++)
            {
                MapiFileDesc file = new MapiFileDesc();
                // -1 leaves the place of the attachment in the body to the client.
                file.Position = -1;
                file.PathName = Files[i];
                file.FileName = System.IO.Path.GetFileName(Files[i]);
                // False because the memory is freshly allocated and holds no old strings to free;
                // the marshaler copies PathName and FileName into unmanaged ANSI strings that
                // DestroyStructure later frees.
                Marshal.StructureToPtr(file, new IntPtr(message.Files.ToInt64() + i * size), false);
            }

            try
            {
                // A zero session and window leave the session to the client and give the compose
                // window no owner; 0x1 | 0x8 request the logon prompt and the compose window.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // A user cancel returns 1 and is not reported; any other nonzero code is shown to
                // the user.
                if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
                {
                    MessageBox.Show("The email could not be created (MAPI error " + result.ToString() + ").", "Email", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                for (int i = 0; i < Files.Count; i++)
                {
                    Marshal.DestroyStructure(new IntPtr(message.Files.ToInt64() + i * size), typeof(MapiFileDesc));
                }
                if (message.Files != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(message.Files);
                }
            }
        }
    }
}
