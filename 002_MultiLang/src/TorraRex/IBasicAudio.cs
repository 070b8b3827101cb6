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
        /// In DirectShow volume runs from -10000, silent, to 0, full.
        /// </summary>
        int Volume
        {
            [DispId(1610743808)]
            get;
            [DispId(1610743808)]
            [param: In]
            set;
        }
    }

}
