/*
 * Stand-in for DirectShow, for machines that lack it (built as libole32.so and found through
 * LD_LIBRARY_PATH, where Mono's own CoCreateInstance import looks for it).
 *
 * CoCreateInstance makes the filter graph and the VMR-9 that TorraRex's FilterGraphManager and
 * VideoMixingRendererFilter9 name. RenderFile probes the file with libavformat for its duration
 * and video size; nothing is decoded and nothing is drawn, so a screen stays black. The position
 * runs on a monotonic clock while the graph runs, and reaching the end queues EC_COMPLETE and
 * posts the window message registered with SetNotifyWindow.
 *
 * Each interface is a vtable in the slot order in which Mono calls the TorraRex declarations:
 * IUnknown's three slots, then IDispatch's four for the dual interfaces, then the declared
 * members in order. The declarations follow DirectShow's own slots, with a _VtblGap<n>_<count>
 * member for each run of skipped ones; the .NET Framework reserves <count> slots for it, but
 * Mono counts it as one, so each gap here is a single GAP entry.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <X11/Xlib.h>
#include <libavformat/avformat.h>

typedef int32_t HRESULT;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { int32_t left, top, right, bottom; } RECT;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_ABORT ((HRESULT)0x80004004)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define VFW_E_NOT_CONNECTED ((HRESULT)0x80040209)
#define VFW_E_UNKNOWN_FILE_TYPE ((HRESULT)0x80040240)

#define EC_COMPLETE 1
#define STATE_STOPPED 0
#define STATE_PAUSED 1
#define STATE_RUNNING 2
#define SEEKING_ABSOLUTE 1
#define SEEKING_POSITIONING_MASK 3

/* An object hands out one face per interface; every face leads back to the object. */
typedef struct object object;
typedef struct face { void **vtbl; object *self; } face;
struct object
{
    int refs;
    face *(*find)(object *self, const char *iid);
    void (*destroy)(object *self);
};

typedef struct vmr
{
    object base;
    face unknown, config, windowless;
    int connected, width, height, aspect_width, aspect_height;
    uint32_t mode;
    void *clipping_window;
    RECT source, destination;
} vmr;

typedef struct graph
{
    object base;
    face unknown, control, seeking, audio, events;
    vmr *renderer;
    int state, completed, queued_events;
    int64_t duration, position, started;
    int32_t volume, notify_window, notify_message, notify_data;
} graph;

static void text_of(const GUID *g, char text[40])
{
    snprintf(text, 40, "%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X",
             g->data1, g->data2, g->data3, g->data4[0], g->data4[1], g->data4[2],
             g->data4[3], g->data4[4], g->data4[5], g->data4[6], g->data4[7]);
}

static int is_iid(const GUID *g, const char *text)
{
    char s[40];
    text_of(g, s);
    return strcasecmp(s, text) == 0;
}

#define IID_IUnknown "00000000-0000-0000-C000-000000000046"

/* IUnknown, shared by every face */

static HRESULT query_interface(face *f, const GUID *iid, void **out)
{
    char text[40];
    face *found;
    if (out == NULL)
        return E_POINTER;
    text_of(iid, text);
    found = f->self->find(f->self, text);
    *out = found;
    if (found == NULL)
        return E_NOINTERFACE;
    __atomic_add_fetch(&f->self->refs, 1, __ATOMIC_SEQ_CST);
    return S_OK;
}

static uint32_t add_ref(face *f)
{
    return __atomic_add_fetch(&f->self->refs, 1, __ATOMIC_SEQ_CST);
}

static uint32_t release(face *f)
{
    object *self = f->self;
    int refs = __atomic_sub_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
    if (refs == 0)
        self->destroy(self);
    return refs;
}

/* IDispatch's slots of the dual interfaces and the gaps: nothing calls them by name. */
static HRESULT not_implemented(void)
{
    return E_NOTIMPL;
}

#define IUNKNOWN_SLOTS (void *)query_interface, (void *)add_ref, (void *)release
#define IDISPATCH_SLOTS (void *)not_implemented, (void *)not_implemented, (void *)not_implemented, (void *)not_implemented
#define GAP (void *)not_implemented

/* The VMR-9: IUnknown, IBaseFilter, IVMRFilterConfig9, IVMRWindowlessControl9 */

static HRESULT set_rendering_mode(face *f, uint32_t mode)
{
    ((vmr *)f->self)->mode = mode;
    return S_OK;
}

static HRESULT get_native_video_size(face *f, int32_t *width, int32_t *height, int32_t *aspect_width, int32_t *aspect_height)
{
    vmr *v = (vmr *)f->self;
    if (!v->connected)
        return VFW_E_NOT_CONNECTED;
    if (width) *width = v->width;
    if (height) *height = v->height;
    if (aspect_width) *aspect_width = v->aspect_width;
    if (aspect_height) *aspect_height = v->aspect_height;
    return S_OK;
}

static HRESULT set_video_position(face *f, const RECT *source, const RECT *destination)
{
    vmr *v = (vmr *)f->self;
    if (source) v->source = *source;
    if (destination) v->destination = *destination;
    return S_OK;
}

static HRESULT set_video_clipping_window(face *f, void *window)
{
    ((vmr *)f->self)->clipping_window = window;
    return S_OK;
}

static void *vmr_unknown_vtbl[] = { IUNKNOWN_SLOTS };
static void *vmr_config_vtbl[] = { IUNKNOWN_SLOTS, GAP, (void *)set_rendering_mode };
static void *vmr_windowless_vtbl[] = { IUNKNOWN_SLOTS, (void *)get_native_video_size, GAP, (void *)set_video_position, GAP, (void *)set_video_clipping_window };

static face *vmr_find(object *self, const char *iid)
{
    vmr *v = (vmr *)self;
    if (!strcasecmp(iid, IID_IUnknown) || !strcasecmp(iid, "56A86895-0AD4-11CE-B03A-0020AF0BA770"))
        return &v->unknown;
    if (!strcasecmp(iid, "5A804648-4F66-4867-9C43-4F5C822CF1B8"))
        return &v->config;
    if (!strcasecmp(iid, "8F537D09-F85E-4414-B23B-502E54C79927"))
        return &v->windowless;
    return NULL;
}

static void vmr_destroy(object *self)
{
    free(self);
}

static object *vmr_new(void)
{
    vmr *v = calloc(1, sizeof *v);
    if (v == NULL)
        return NULL;
    v->base.find = vmr_find;
    v->base.destroy = vmr_destroy;
    v->unknown = (face){ vmr_unknown_vtbl, &v->base };
    v->config = (face){ vmr_config_vtbl, &v->base };
    v->windowless = (face){ vmr_windowless_vtbl, &v->base };
    return &v->base;
}

/* The filter graph: IUnknown, IFilterGraph, IMediaControl, IMediaSeeking, IBasicAudio,
   IMediaEvent, IMediaEventEx */

static int64_t now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (int64_t)t.tv_sec * 10000000 + t.tv_nsec / 100;
}

/* In 100 ns units, never past the duration. */
static int64_t position_of(graph *g)
{
    int64_t position = g->position;
    if (g->state == STATE_RUNNING)
        position += now() - g->started;
    return position < g->duration ? position : g->duration;
}

/* What a window gets from PostMessage under Mono's X11 driver: a ClientMessage of this atom. */
static void post_notify_message(graph *g)
{
    Display *display;
    XEvent event;
    if (g->notify_window == 0)
        return;
    display = XOpenDisplay(NULL);
    if (display == NULL)
        return;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)(uint32_t)g->notify_window;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (uint32_t)g->notify_window;
    event.xclient.data.l[1] = g->notify_message;
    event.xclient.data.l[2] = 0;
    event.xclient.data.l[3] = g->notify_data;
    XSendEvent(display, event.xclient.window, False, NoEventMask, &event);
    XFlush(display);
    XCloseDisplay(display);
}

/* Reaching the end while running completes the graph once until it is sought back. */
static void check_complete(graph *g)
{
    if (g->state == STATE_RUNNING && !g->completed && position_of(g) >= g->duration)
    {
        g->completed = 1;
        g->queued_events++;
        post_notify_message(g);
    }
}

#define GRAPH_OF(f) ((graph *)(f)->self)

static HRESULT add_filter(face *f, face *filter, const uint16_t *name)
{
    graph *g = GRAPH_OF(f);
    (void)name;
    if (filter == NULL)
        return E_POINTER;
    /* Only the VMR-9 is ever added; it is the renderer the file is rendered onto. */
    if (g->renderer != NULL)
        release(&g->renderer->unknown);
    g->renderer = (vmr *)filter->self;
    add_ref(filter);
    return S_OK;
}

static void set_state(graph *g, int state)
{
    g->position = position_of(g);
    g->started = now();
    g->state = state;
}

static HRESULT run(face *f)
{
    set_state(GRAPH_OF(f), STATE_RUNNING);
    return S_OK;
}

static HRESULT pause_graph(face *f)
{
    set_state(GRAPH_OF(f), STATE_PAUSED);
    return S_OK;
}

static HRESULT stop(face *f)
{
    set_state(GRAPH_OF(f), STATE_STOPPED);
    return S_OK;
}

static HRESULT get_state(face *f, int32_t timeout, int32_t *state)
{
    (void)timeout;
    if (state == NULL)
        return E_POINTER;
    *state = GRAPH_OF(f)->state;
    return S_OK;
}

/* A BSTR holds UTF-16; libavformat takes a UTF-8 path. */
static char *utf8_of(const uint16_t *text)
{
    size_t length = 0, i, n = 0;
    char *out;
    while (text[length])
        length++;
    out = malloc(length * 3 + 1);
    if (out == NULL)
        return NULL;
    for (i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < length && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            out[n++] = c;
        else if (c < 0x800)
        {
            out[n++] = 0xC0 | (c >> 6);
            out[n++] = 0x80 | (c & 0x3F);
        }
        else if (c < 0x10000)
        {
            out[n++] = 0xE0 | (c >> 12);
            out[n++] = 0x80 | ((c >> 6) & 0x3F);
            out[n++] = 0x80 | (c & 0x3F);
        }
        else
        {
            out[n++] = 0xF0 | (c >> 18);
            out[n++] = 0x80 | ((c >> 12) & 0x3F);
            out[n++] = 0x80 | ((c >> 6) & 0x3F);
            out[n++] = 0x80 | (c & 0x3F);
        }
    }
    out[n] = 0;
    return out;
}

static int greatest_common_divisor(int a, int b)
{
    while (b != 0)
    {
        int r = a % b;
        a = b;
        b = r;
    }
    return a;
}

static HRESULT render_file(face *f, const uint16_t *file_name)
{
    graph *g = GRAPH_OF(f);
    AVFormatContext *context = NULL;
    char *path;
    int video, audio;
    if (file_name == NULL)
        return E_POINTER;
    path = utf8_of(file_name);
    if (path == NULL)
        return E_OUTOFMEMORY;
    av_log_set_level(AV_LOG_QUIET);
    if (avformat_open_input(&context, path, NULL, NULL) < 0)
    {
        free(path);
        return VFW_E_UNKNOWN_FILE_TYPE;
    }
    free(path);
    video = avformat_find_stream_info(context, NULL) < 0 ? -1 : av_find_best_stream(context, AVMEDIA_TYPE_VIDEO, -1, -1, NULL, 0);
    audio = av_find_best_stream(context, AVMEDIA_TYPE_AUDIO, -1, -1, NULL, 0);
    if (video < 0 && audio < 0)
    {
        avformat_close_input(&context);
        return VFW_E_UNKNOWN_FILE_TYPE;
    }
    g->duration = context->duration > 0 ? context->duration * 10000000 / AV_TIME_BASE : 0;
    if (video >= 0 && g->renderer != NULL)
    {
        AVStream *stream = context->streams[video];
        AVRational aspect = av_guess_sample_aspect_ratio(context, stream, NULL);
        vmr *v = g->renderer;
        int divisor;
        v->width = stream->codecpar->width;
        v->height = stream->codecpar->height;
        if (aspect.num <= 0 || aspect.den <= 0)
            aspect = (AVRational){ 1, 1 };
        v->aspect_width = v->width * aspect.num;
        v->aspect_height = v->height * aspect.den;
        divisor = greatest_common_divisor(v->aspect_width, v->aspect_height);
        if (divisor > 0)
        {
            v->aspect_width /= divisor;
            v->aspect_height /= divisor;
        }
        v->connected = 1;
    }
    avformat_close_input(&context);
    return S_OK;
}

static HRESULT get_duration(face *f, int64_t *duration)
{
    if (duration == NULL)
        return E_POINTER;
    *duration = GRAPH_OF(f)->duration;
    return S_OK;
}

static HRESULT get_current_position(face *f, int64_t *current)
{
    graph *g = GRAPH_OF(f);
    if (current == NULL)
        return E_POINTER;
    check_complete(g);
    *current = position_of(g);
    return S_OK;
}

static HRESULT set_positions(face *f, int64_t *current, uint32_t current_flags, int64_t *stop_position, uint32_t stop_flags)
{
    graph *g = GRAPH_OF(f);
    (void)stop_position;
    (void)stop_flags;
    if ((current_flags & SEEKING_POSITIONING_MASK) == SEEKING_ABSOLUTE)
    {
        if (current == NULL)
            return E_POINTER;
        g->position = *current < 0 ? 0 : *current < g->duration ? *current : g->duration;
        g->started = now();
        g->completed = g->position >= g->duration && g->completed;
    }
    return S_OK;
}

static HRESULT get_volume(face *f, int32_t *volume)
{
    if (volume == NULL)
        return E_POINTER;
    *volume = GRAPH_OF(f)->volume;
    return S_OK;
}

static HRESULT put_volume(face *f, int32_t volume)
{
    GRAPH_OF(f)->volume = volume;
    return S_OK;
}

static HRESULT get_event(face *f, int32_t *code, int32_t *param1, int32_t *param2, int32_t timeout)
{
    graph *g = GRAPH_OF(f);
    (void)timeout;
    if (code == NULL || param1 == NULL || param2 == NULL)
        return E_POINTER;
    if (g->queued_events == 0)
        return E_ABORT;
    g->queued_events--;
    *code = EC_COMPLETE;
    *param1 = S_OK;
    *param2 = 0;
    return S_OK;
}

static HRESULT free_event_params(face *f, int32_t code, int32_t param1, int32_t param2)
{
    (void)f;
    (void)code;
    (void)param1;
    (void)param2;
    return S_OK;
}

static HRESULT set_notify_window(face *f, int32_t window, int32_t message, int32_t data)
{
    graph *g = GRAPH_OF(f);
    g->notify_window = window;
    g->notify_message = message;
    g->notify_data = data;
    return S_OK;
}

static void *graph_unknown_vtbl[] = { IUNKNOWN_SLOTS, (void *)add_filter };
static void *graph_control_vtbl[] = { IUNKNOWN_SLOTS, IDISPATCH_SLOTS, (void *)run, (void *)pause_graph, (void *)stop, (void *)get_state, (void *)render_file };
static void *graph_seeking_vtbl[] = { IUNKNOWN_SLOTS, GAP, (void *)get_duration, GAP, (void *)get_current_position, GAP, (void *)set_positions };
static void *graph_audio_vtbl[] = { IUNKNOWN_SLOTS, IDISPATCH_SLOTS, (void *)put_volume, (void *)get_volume };
static void *graph_events_vtbl[] = { IUNKNOWN_SLOTS, IDISPATCH_SLOTS, GAP, (void *)get_event, GAP, (void *)free_event_params, (void *)set_notify_window };

static face *graph_find(object *self, const char *iid)
{
    graph *g = (graph *)self;
    if (!strcasecmp(iid, IID_IUnknown) || !strcasecmp(iid, "56A8689F-0AD4-11CE-B03A-0020AF0BA770"))
        return &g->unknown;
    if (!strcasecmp(iid, "56A868B1-0AD4-11CE-B03A-0020AF0BA770"))
        return &g->control;
    if (!strcasecmp(iid, "36B73880-C2C8-11CF-8B46-00805F6CEF60"))
        return &g->seeking;
    if (!strcasecmp(iid, "56A868B3-0AD4-11CE-B03A-0020AF0BA770"))
        return &g->audio;
    if (!strcasecmp(iid, "56A868B6-0AD4-11CE-B03A-0020AF0BA770") || !strcasecmp(iid, "56A868C0-0AD4-11CE-B03A-0020AF0BA770"))
        return &g->events;
    return NULL;
}

static void graph_destroy(object *self)
{
    graph *g = (graph *)self;
    if (g->renderer != NULL)
        release(&g->renderer->unknown);
    free(g);
}

static object *graph_new(void)
{
    graph *g = calloc(1, sizeof *g);
    if (g == NULL)
        return NULL;
    g->base.find = graph_find;
    g->base.destroy = graph_destroy;
    g->unknown = (face){ graph_unknown_vtbl, &g->base };
    g->control = (face){ graph_control_vtbl, &g->base };
    g->seeking = (face){ graph_seeking_vtbl, &g->base };
    g->audio = (face){ graph_audio_vtbl, &g->base };
    g->events = (face){ graph_events_vtbl, &g->base };
    return &g->base;
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    object *created;
    face *unknown;
    HRESULT result;
    (void)outer;
    (void)context;
    if (clsid == NULL || iid == NULL || out == NULL)
        return E_POINTER;
    *out = NULL;
    if (is_iid(clsid, "E436EBB3-524F-11CE-9F53-0020AF0BA770"))
        created = graph_new();
    else if (is_iid(clsid, "51B4ABF3-748F-4E3B-A276-C828330E926A"))
        created = vmr_new();
    else
        return REGDB_E_CLASSNOTREG;
    if (created == NULL)
        return E_OUTOFMEMORY;
    created->refs = 1;
    unknown = created->find(created, IID_IUnknown);
    result = query_interface(unknown, iid, out);
    release(unknown);
    return result;
}
