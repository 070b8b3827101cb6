using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// A filter as the graph takes it; none of its own members is called, so none is declared.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A86895-0AD4-11CE-B03A-0020AF0BA770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBaseFilter
    {
    }
}
