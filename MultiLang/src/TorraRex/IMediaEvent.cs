using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Base of IMediaEventEx, which declares the members of this one that are called.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A868B6-0AD4-11CE-B03A-0020AF0BA770")]
    public interface IMediaEvent
    {
    }
}
