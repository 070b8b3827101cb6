using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Base of IMediaEventEx; none of its own members is called, so none is declared.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A868B6-0AD4-11CE-B03A-0020AF0BA770")]
    public interface IMediaEvent
    {
    }
}
