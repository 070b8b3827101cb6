using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Only the members used are declared; COM calls go by vtable slot, so order and position must
    /// match the native interface.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("36B73880-C2C8-11CF-8B46-00805F6CEF60"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMediaSeeking
    {
        void GetDuration(out long pDuration);

        void GetCurrentPosition(out long pCurrent);

        /// <summary>
        /// Positions are in the units of the current time format; the flags say how each value is
        /// read.
        /// </summary>
        void SetPositions([In, Out] ref long pCurrent, [In] uint dwCurrentFlags, [In, Out] ref long pStop, [In] uint dwStopFlags);
    }
}
