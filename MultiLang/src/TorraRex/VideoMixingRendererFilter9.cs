using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// The Video Mixing Renderer 9; new creates the COM object.
    /// </summary>
    [ComImport, Guid("51B4ABF3-748F-4E3B-A276-C828330E926A")]
    public class VideoMixingRendererFilter9
    {
    }
}
