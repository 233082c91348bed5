using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Shockmaster
{
    static class Program
    {
        // Windows CE system calls used by the screens: fonts, the on-screen keyboard, text box
        // scrolling and caret, and the touch panel calibration.
        [DllImport("coredll.dll")]
        public static extern IntPtr CreateFontIndirect([In] Globals.LOGFONT lplf);

        [DllImport("coredll.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("coredll.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("coredll.dll")]
        public static extern bool TouchCalibrate();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
