using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Only the members used are declared; COM calls go by vtable slot, so order and position must
    /// match the native interface: each _VtblGap member stands for the skipped slots it counts.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("36B73880-C2C8-11CF-8B46-00805F6CEF60"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMediaSeeking
    {
        void _VtblGap1_7();

        void GetDuration(out long pDuration);

        void _VtblGap2_1();

        void GetCurrentPosition(out long pCurrent);

        void _VtblGap3_1();

        /// <summary>
        /// Positions are in the units of the current time format; the flags say how each value is
        /// read.
        /// </summary>
        void SetPositions([In, Out] ref long pCurrent, [In] uint dwCurrentFlags, [In, Out] ref long pStop, [In] uint dwStopFlags);
    }
}
