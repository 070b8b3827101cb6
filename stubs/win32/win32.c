/*
 * Stand-in for the two Windows calls that SleepPreventer makes, Kernel32's
 * SetThreadExecutionState and User32's SendInput, for machines without them (built as
 * libwin32.so beside MultiLang.dll, whose MultiLang.dll.config maps both DLLs here).
 * There is no power manager behind it: the state is only kept, and no input is sent.
 */
#include <stdint.h>

/* ES_CONTINUOUS, as a thread that has set nothing reports it. */
static uint32_t execution_state = 0x80000000u;

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t before = execution_state;
    execution_state = flags;
    return before;
}

uint32_t SendInput(uint32_t count, const void *inputs, int32_t size)
{
    (void)inputs;
    (void)size;
    return count;
}
