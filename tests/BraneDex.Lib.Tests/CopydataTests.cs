/*
 * Sends a byte payload to a window that is found by name and class, then frees the unmanaged
 * buffers the send hands back. A window here is a file in the folder named by USER32_STUB_WINDOWS,
 * whose first line is its class, and a delivered message is appended to that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BraneDex.Lib.Copydata;
using Xunit;

namespace BraneDex.Lib.Tests
{
    /// <summary>
    /// Job 5, through the user32 stand-in of stubs/: a window is a file in USER32_STUB_WINDOWS.
    /// </summary>
    public class CopydataTests
    {
        [Fact]
        public void SendMessage_DeliversTaggedBytesAndGetsReply_MissingWindowGivesZero()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BraneDexWindows");
            Directory.CreateDirectory(folder);
            // Rewritten on every run with only the class line, because each delivery appends to
            // this file and the expected content is checked in full.
            File.WriteAllText(Path.Combine(folder, "Receiver"), "ReceiverClass\n");
            // File.Delete does not throw when the file is absent, and it makes sure no window
            // named Nobody exists.
            File.Delete(Path.Combine(folder, "Nobody"));
            Environment.SetEnvironmentVariable("USER32_STUB_WINDOWS", folder);
            byte[] payload = { 0, 1, 2, 250 };
            int hWndInt;
            IntPtr lpDataPtr, messagePtr;

            int reply = CopydataHelper.SendMessage(CopydataHelper.OCV_EXE_COPYDATA_CODE, payload, "Receiver", out hWndInt, out lpDataPtr, out messagePtr, "ReceiverClass");
            // Freed straight after each send, before any assertion can fail and skip the cleanup.
            CopydataHelper.FreeMemoryAfterSendMessage(ref lpDataPtr, ref messagePtr);

            Assert.NotEqual(0, hWndInt);
            Assert.Equal(payload.Length, reply);
            // After the class line come a tag line, 1818, and then the four raw payload bytes. The
            // reply is the payload length, 4.
            byte[] expected = Encoding.ASCII.GetBytes("ReceiverClass\n1818\n").Concat(payload).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(folder, "Receiver")));

            // No class name is passed here, so the call is made without one.
            reply = CopydataHelper.SendMessage(CopydataHelper.OCV_EXE_COPYDATA_CODE, payload, "Nobody", out hWndInt, out lpDataPtr, out messagePtr);
            CopydataHelper.FreeMemoryAfterSendMessage(ref lpDataPtr, ref messagePtr);

            // A window that cannot be found gives a zero handle and a zero reply, not an
            // exception.
            Assert.Equal(0, hWndInt);
            Assert.Equal(0, reply);
        }
    }
}
