using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Only SetRenderingMode is declared; it must be called before the renderer is connected.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("5A804648-4F66-4867-9C43-4F5C822CF1B8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVMRFilterConfig9
    {
        void _VtblGap1_5();

        /// <summary>
        /// Mode takes windowed 1, windowless 2 or renderless 4.
        /// </summary>
        void SetRenderingMode([In] uint Mode);
    }
}
