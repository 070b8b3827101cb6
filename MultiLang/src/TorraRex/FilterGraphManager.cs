using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// The filter graph; new creates the COM object, which is then cast to the interfaces above.
    /// </summary>
    [ComImport, Guid("E436EBB3-524F-11CE-9F53-0020AF0BA770")]
    public class FilterGraphManager
    {
    }
}
