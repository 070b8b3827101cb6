using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Volume is read and set through IDispatch ids.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A868B3-0AD4-11CE-B03A-0020AF0BA770")]
    public interface IBasicAudio
    {
        /// <summary>
        /// In DirectShow volume runs from -10000, silent, to 0, full. The native vtable has put_Volume
        /// before get_Volume, and the accessors take their slots in the order they are written.
        /// </summary>
        int Volume
        {
            [DispId(1610743808)]
            [param: In]
            set;
            [DispId(1610743808)]
            get;
        }
    }

}
