using System;
using System.Runtime.InteropServices;

namespace TorraRex
{
    /// <summary>
    /// Run, Pause, Stop and GetState drive the playback graph.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("56A868B1-0AD4-11CE-B03A-0020AF0BA770")]
    public interface IMediaControl
    {
        [DispId(1610743808)]
        void Run();

        [DispId(1610743809)]
        void Pause();

        [DispId(1610743810)]
        void Stop();

        /// <summary>
        /// pfs takes a _FilterState value; msTimeout bounds the wait for a state change.
        /// </summary>
        [DispId(1610743811)]
        void GetState([In] int msTimeout, out int pfs);

        /// <summary>
        /// Builds the graph that plays the file, joining it to the filters already added.
        /// </summary>
        [DispId(1610743812)]
        void RenderFile([In, MarshalAs(UnmanagedType.BStr)] string strFilename);
    }

}
