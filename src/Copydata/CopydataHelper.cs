/*
 * Sends a block of bytes to another program's top-level window with the Win32 WM_COPYDATA message.
 * The caller passes an integer tag and the payload. SendMessage copies the payload and a
 * COPYDATASTRUCT that points to it into unmanaged memory, finds the window by class and/or title,
 * and delivers the message synchronously. Both unmanaged blocks are handed back through out
 * parameters, and the caller must pass them to FreeMemoryAfterSendMessage afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace BraneDex.Lib.Copydata
{
    public static class CopydataHelper
    {
        public const uint WM_COPYDATA = 0x4A;
        public const int OCV_EXE_COPYDATA_CODE = 1818;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd,
                                            uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="dwDataInt">The dw data int.</param>
        /// <param name="lpData">The lp data.</param>
        /// <param name="windowName">Name of the window.</param>
        /// <param name="hWndInt">The h WND int.</param>
        /// <param name="lpDataPtr">The lp data PTR.</param>
        /// <param name="messagePtr">The message PTR.</param>
        /// <returns></returns>
        public static int SendMessage(int dwDataInt, byte[] lpData, string windowName, out int hWndInt, out IntPtr lpDataPtr, out IntPtr messagePtr, string windowClass = null)
        {
            //initialize the COPYDATASTRUCT object
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            // The same tag goes into the structure's dwData and is also sent as the message's
            // wParam.
            IntPtr dwData = new IntPtr(dwDataInt);
            cds.dwData = dwData;
            // The payload is copied into unmanaged memory because the receiving process reads it
            // through the pointer in the structure, and managed arrays can be moved by the garbage
            // collector.
            lpDataPtr = Marshal.AllocHGlobal(lpData.Length);
            int cbData = lpData.Length;
            Marshal.Copy(lpData, 0, lpDataPtr, cbData);
            cds.cbData = lpData.Length;
            cds.lpData = lpDataPtr;
            int size = Marshal.SizeOf(cds);
            messagePtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(cds, messagePtr, true);
            // FindWindow returns a zero handle when no window matches, so a zero hWndInt tells the
            // caller that the target was not found.
            IntPtr hwnd = FindWindow(windowClass, windowName);
            hWndInt = hwnd.ToInt32();
            // SendMessage is synchronous: it returns only after the target window has handled the
            // message, so freeing both buffers after this call is in order.
            IntPtr returnValue = SendMessage(hwnd, WM_COPYDATA, dwData, messagePtr);
            // The receiver's reply is returned as an int. What it means is set by the receiving
            // program.
            return returnValue.ToInt32();
        }

        /// <summary>
        /// Frees the memory after send message.
        /// </summary>
        /// <param name="lpDataPtr">The lp data PTR.</param>
        /// <param name="messagePtr">The message PTR.</param>
        public static void FreeMemoryAfterSendMessage(ref IntPtr lpDataPtr, ref IntPtr messagePtr)
        {
            // Both pointers must come from the same SendMessage call, and each must be freed
            // exactly once.
            Marshal.FreeHGlobal(lpDataPtr);
            Marshal.FreeHGlobal(messagePtr);
        }

        /// <summary>
        /// The field order is dwData, cbData, lpData, matching the Win32 COPYDATASTRUCT layout that
        /// the receiving window expects.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            //dwData is the user defined data to pass to the destination application
            public IntPtr dwData;
            // cbData is the size, in bytes, of the data pointed to by lpData
            public int cbData;
            //lpData is the data to be passed to the destination application
            public IntPtr lpData;
        }
    }
}
