using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Events are pulled with GetEvent; each must be handed back to FreeEventParams after use.
    /// COM interop doesn't count IMediaEvent's members, so those used are declared here, in native
    /// order, with _VtblGap members standing for the skipped slots.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A868C0-0AD4-11CE-B03A-0020AF0BA770")]
    public interface IMediaEventEx : IMediaEvent
    {
        void _VtblGap1_1();

        void GetEvent(out int lEventCode, out int lParam1, out int lParam2, [In] int msTimeout);

        void _VtblGap2_3();

        void FreeEventParams([In] int lEvCode, [In] int lParam1, [In] int lParam2);

        /// <summary>
        /// Window handle and message are passed as 32-bit ints.
        /// </summary>
        void SetNotifyWindow([In] int hwnd, [In] int lMsg, [In] int lInstanceData);
    }
}
