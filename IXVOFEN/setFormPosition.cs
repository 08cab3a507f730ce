/*
 * Finds a top-level window by class name or title and, in the constructor, moves it to x, y. The
 * window keeps its size, becomes topmost and is shown. All work happens during construction, and
 * the object keeps no state.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace IXVOFEN
{
    public class setFormPosition
    {
        const Int32 HWND_TOPMOST = -1;
        const Int32 SWP_NOSIZE = 0x0001;
        const Int32 SWP_NOMOVE = 0x0002;
        const Int32 SWP_NOZORDER = 0x0004;
        const Int32 SWP_NOACTIVATE = 0x0010;
        const Int32 SWP_SHOWWINDOW = 0x0040;
        const Int32 SWP_HIDEWINDOW = 0x0080;
        const Int32 SWP_DRAWFRAME = 0x0020;

        [DllImportAttribute("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("USER32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y,
           int cx, int cy, int uFlags);

        public setFormPosition(string lpClassName, string lpWindowName, int x, int y)
        {
           IntPtr hWnd = getFormHandle(lpClassName, lpWindowName);
           // SWP_NOSIZE makes SetWindowPos ignore the zero width and height. HWND_TOPMOST is -1
           // cast to a handle.
           newFormPosition(hWnd, (IntPtr)HWND_TOPMOST, x, y, 0, 0, SWP_NOSIZE | SWP_SHOWWINDOW);
        }

        private IntPtr getFormHandle(string lpClassName, string lpWindowName)
        {
            // FindWindow returns IntPtr.Zero when no window matches, and a null argument matches
            // any class or title.
            return FindWindow(lpClassName, lpWindowName);
        }

        private void newFormPosition(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags)
        {
            // The boolean success result of SetWindowPos is discarded.
            SetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, uFlags);
        }
    }
}
