/*
 * Names the three filter graph states, whose values run 0 stopped, 1 paused, 2 running.
 */
using System.Runtime.InteropServices;

namespace TorraRex
{
    [TypeIdentifier("C7E706A7-15C1-434C-A644-28F06E481952", "TorraRex._FilterState")]
    public enum _FilterState
    {
        State_Stopped,
        State_Paused,
        State_Running
    }
}
