// Stand-in for WPF's MessageBox at run time under Mono (written by hand; regen.sh's Types.cs does not hold it). As the
// user32 stand-in of stubs/CadHost does, the box has no screen: its text goes to the error output and it answers with
// the button a plain Enter would press (the default result when one is given, else OK or Yes).

namespace System.Windows
{
    public sealed class MessageBox
    {
        private MessageBox()
        {
        }

        public static MessageBoxResult Show(string messageBoxText) =>
            Answer(messageBoxText, string.Empty, 0, 0);

        public static MessageBoxResult Show(string messageBoxText, string caption) =>
            Answer(messageBoxText, caption, 0, 0);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button) =>
            Answer(messageBoxText, caption, button, 0);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) =>
            Answer(messageBoxText, caption, button, 0);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon,
            MessageBoxResult defaultResult) =>
            Answer(messageBoxText, caption, button, defaultResult);

        public static MessageBoxResult Show(Window owner, string messageBoxText) =>
            Answer(messageBoxText, string.Empty, 0, 0);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption) =>
            Answer(messageBoxText, caption, 0, 0);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button) =>
            Answer(messageBoxText, caption, button, 0);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon) =>
            Answer(messageBoxText, caption, button, 0);

        /// <summary>
        /// WPF's values: buttons OK 0, OKCancel 1, YesNoCancel 3, YesNo 4; results None 0, OK 1, Yes 6.
        /// </summary>
        private static MessageBoxResult Answer(string text, string caption, MessageBoxButton button, MessageBoxResult defaultResult)
        {
            global::System.Console.Error.WriteLine($"message box: {caption}: {text}");
            if ((int)defaultResult != 0)
            {
                return defaultResult;
            }

            var buttons = (int)button;
            return (MessageBoxResult)(buttons == 3 || buttons == 4 ? 6 : 1);
        }
    }
}
