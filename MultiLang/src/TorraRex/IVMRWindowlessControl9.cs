using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace TorraRex
{
    /// <summary>
    /// Declares only the members used, in native order; each _VtblGap member stands for the slots
    /// skipped there.
    /// </summary>
    [ComImport, Guid("8F537D09-F85E-4414-B23B-502E54C79927"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IVMRWindowlessControl9
    {
        void GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight);
        void _VtblGap1_2();
        /// <summary>
        /// Maps a source rectangle of the video to a destination rectangle in the window.
        /// </summary>
        void SetVideoPosition([In] ref tagRECT lpSRCRect, [In] ref tagRECT lpDSTRect);
        void _VtblGap2_3();
        /// <summary>
        /// The window the video is drawn into.
        /// </summary>
        void SetVideoClippingWindow([In] IntPtr hwnd);
    }

    /// <summary>
    /// Sequential layout of four ints matches the Win32 RECT; right and bottom are edges, not width
    /// and height.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), TypeIdentifier("C7E706A7-15C1-434C-A644-28F06E481952", "TorraRex.tagRECT")]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
