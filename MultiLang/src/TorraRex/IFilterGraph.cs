using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Only AddFilter is declared, the first member of the native vtable.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A8689F-0AD4-11CE-B03A-0020AF0BA770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFilterGraph
    {
        void AddFilter([In] IBaseFilter pFilter, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);
    }
}
