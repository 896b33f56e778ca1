/*
 * Stand-in for the native engine Zenlavo.dll (the Zenlavo sync engine together with its servers),
 * which the managed wrapper (Zenlavo.AsyncCore.ManagedWrapper, Native/NativeCore.cs) loads through
 * ten C functions. It is no engine: it syncs nothing, talks to no server and holds no user data.
 * It only keeps the message protocol so that the wrapper can be run and tested:
 *  - one FIFO per subscriber, with real timeouts and exact message counts;
 *  - every request (a Topic with QueryId != 0) is answered with Topic{Type = request + 1, same ids}
 *    and an empty payload; a multi-result Get...State(s) query that names one item (or asks for
 *    the one global, userspace or notification state) first gets one event item with the ids asked
 *    for, and a list query without an id gets no item;
 *  - AutoLogin and CreateUserspace hand out fresh userspace ids; Login / Logout / DestroyUserspace
 *    keep track of them; a CreateUserspace for a profile directory already in use is refused with
 *    Error{AlreadyExists};
 *  - zenlavo_init publishes a GlobalState (UserspaceId 0), which every new subscription receives.
 * All protobuf numbers come from Zenlavo.AsyncApi.Messages/proto/messages.proto through the generated
 * zenlavo_schema.h (see schema.awk); the test project's build compiles this file with gcc into an
 * ELF shared library named Zenlavo.dll beside the test assembly.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#include "zenlavo_schema.h"

#define EXPORT __attribute__((visibility("default")))

typedef struct { uint8_t *buffer; uint32_t length; } zenlavo_buffer;
typedef struct { zenlavo_buffer topic; zenlavo_buffer message; } zenlavo_message;

typedef struct { uint64_t type, userspace_id, tresor_id, id, id2, query_id; } topic_t;

typedef struct queued { zenlavo_message *message; struct queued *next; } queued_t;

typedef struct subscription { uint64_t id; int all; uint64_t type; struct subscription *next; } subscription_t;

typedef struct subscriber {
    uint64_t id;
    int removed;
    queued_t *head, *tail;
    uint32_t count;
    subscription_t *subscriptions;
    pthread_cond_t changed;
    struct subscriber *next;
} subscriber_t;

typedef struct userspace { uint64_t id; int logged_in; char *profile_subdir; struct userspace *next; } userspace_t;

/* Which id of a multi-result query names the one item it asks for: none (there is one state), the tresor
 * id, the id or the id2. Without that id the query lists all items, and the stand-in holds none. */
enum { ONE_STATE, BY_TRESOR_ID, BY_ID, BY_ID2 };

/* The multi-result queries: the request, the event that carries each item, the final result, the key. */
static const uint64_t multi_result_queries[][4] = {
    { ENUM_Topic_Type_GetGlobalState, ENUM_Topic_Type_GlobalState, ENUM_Topic_Type_GetGlobalStateResult, ONE_STATE },
    { ENUM_Topic_Type_GetUserspaceState, ENUM_Topic_Type_NewUserspaceState, ENUM_Topic_Type_GetUserspaceStateResult, ONE_STATE },
    { ENUM_Topic_Type_GetTresorState, ENUM_Topic_Type_TresorStateUpdate, ENUM_Topic_Type_GetTresorStateResult, BY_TRESOR_ID },
    { ENUM_Topic_Type_GetTresorMemberState, ENUM_Topic_Type_TresorMemberStateUpdate, ENUM_Topic_Type_GetTresorMemberStateResult, BY_ID },
    { ENUM_Topic_Type_GetFileLockState, ENUM_Topic_Type_FileLockStateUpdate, ENUM_Topic_Type_GetFileLockStateResult, BY_ID },
    { ENUM_Topic_Type_GetFileRequestLinkFileState, ENUM_Topic_Type_FileRequestLinkFileStateUpdate, ENUM_Topic_Type_GetFileRequestLinkFileStateResult, BY_ID2 },
    { ENUM_Topic_Type_GetFileRequestLinkState, ENUM_Topic_Type_FileRequestLinkStateUpdate, ENUM_Topic_Type_GetFileRequestLinkStateResult, BY_ID },
    { ENUM_Topic_Type_GetFileRequestLinkUploaderState, ENUM_Topic_Type_FileRequestLinkUploaderStateUpdate, ENUM_Topic_Type_GetFileRequestLinkUploaderStateResult, BY_ID },
    { ENUM_Topic_Type_GetLiveLinkBrowserState, ENUM_Topic_Type_LiveLinkBrowserStateUpdate, ENUM_Topic_Type_GetLiveLinkBrowserStateResult, BY_TRESOR_ID },
    { ENUM_Topic_Type_GetLiveLinkState, ENUM_Topic_Type_LiveLinkStateUpdate, ENUM_Topic_Type_GetLiveLinkStateResult, BY_ID },
    { ENUM_Topic_Type_GetRecentActivity, ENUM_Topic_Type_ActivityGroupUpdate, ENUM_Topic_Type_GetRecentActivityResult, BY_ID },
    { ENUM_Topic_Type_FileActivityGetRecentActivityState, ENUM_Topic_Type_ActivityGroup, ENUM_Topic_Type_FileActivityGetRecentActivityStateResult, BY_ID },
    { ENUM_Topic_Type_FileActivityGetRecentChangeState, ENUM_Topic_Type_RecentChangeState, ENUM_Topic_Type_FileActivityGetRecentChangeStateResult, BY_ID },
    { ENUM_Topic_Type_TransferGroupStateGet, ENUM_Topic_Type_TransferGroupState, ENUM_Topic_Type_TransferGroupStateGetResult, BY_ID },
    { ENUM_Topic_Type_TransferStateGetTransferState, ENUM_Topic_Type_TransferState, ENUM_Topic_Type_TransferStateGetTransferStateResult, BY_ID2 },
    { ENUM_Topic_Type_GetActiveNotificationState, ENUM_Topic_Type_ActiveNotificationStateChanged, ENUM_Topic_Type_GetActiveNotificationStateResult, ONE_STATE },
    { ENUM_Topic_Type_GetActivityGroup, ENUM_Topic_Type_ActivityGroupChanged, ENUM_Topic_Type_GetActivityGroupResult, BY_ID },
    { ENUM_Topic_Type_GetContact, ENUM_Topic_Type_ContactChanged, ENUM_Topic_Type_GetContactResult, BY_ID },
    { ENUM_Topic_Type_GetDomainDevice, ENUM_Topic_Type_DomainDeviceChanged, ENUM_Topic_Type_GetDomainDeviceResult, BY_ID2 },
    { ENUM_Topic_Type_GetDomainGroup, ENUM_Topic_Type_DomainGroupChanged, ENUM_Topic_Type_GetDomainGroupResult, BY_ID },
    { ENUM_Topic_Type_GetDomainMember, ENUM_Topic_Type_DomainMemberChanged, ENUM_Topic_Type_GetDomainMemberResult, BY_ID },
    { ENUM_Topic_Type_GetDomainTresor, ENUM_Topic_Type_DomainTresorChanged, ENUM_Topic_Type_GetDomainTresorResult, BY_TRESOR_ID },
};

static pthread_mutex_t engine_lock = PTHREAD_MUTEX_INITIALIZER;
static int initialized;
static subscriber_t *subscribers;
static userspace_t *userspaces;
static uint64_t last_subscriber_id, last_topic_id, last_userspace_id;
static uint8_t *global_state_topic;     /* the retained GlobalState, sent to each new subscription */
static uint32_t global_state_topic_length;

/* ---------------------------------------------------------------- protobuf encoding */

typedef struct { uint8_t *data; uint32_t length, capacity; } writer_t;

static void put_byte(writer_t *w, uint8_t b)
{
    if (w->length == w->capacity) {
        w->capacity = w->capacity ? w->capacity * 2 : 32;
        w->data = realloc(w->data, w->capacity);
    }
    w->data[w->length++] = b;
}

static void put_varint(writer_t *w, uint64_t v)
{
    while (v >= 0x80) { put_byte(w, (uint8_t)(v | 0x80)); v >>= 7; }
    put_byte(w, (uint8_t)v);
}

static void put_uint64(writer_t *w, int field, uint64_t v)
{
    if (v == 0) return; /* proto3 leaves default values out */
    put_varint(w, ((uint64_t)field << 3) | 0);
    put_varint(w, v);
}

static void put_bytes(writer_t *w, int field, const uint8_t *data, uint32_t length)
{
    put_varint(w, ((uint64_t)field << 3) | 2);
    put_varint(w, length);
    for (uint32_t i = 0; i < length; i++) put_byte(w, data[i]);
}

static void encode_topic(writer_t *w, const topic_t *t)
{
    put_uint64(w, FIELD_Topic_type, t->type);
    put_uint64(w, FIELD_Topic_userspaceId, t->userspace_id);
    put_uint64(w, FIELD_Topic_tresorId, t->tresor_id);
    put_uint64(w, FIELD_Topic_id, t->id);
    put_uint64(w, FIELD_Topic_id2, t->id2);
    put_uint64(w, FIELD_Topic_queryId, t->query_id);
}

/* ---------------------------------------------------------------- protobuf decoding */

static int get_varint(const uint8_t **p, const uint8_t *end, uint64_t *v)
{
    *v = 0;
    for (int shift = 0; *p < end && shift < 64; shift += 7) {
        uint8_t b = *(*p)++;
        *v |= (uint64_t)(b & 0x7f) << shift;
        if (!(b & 0x80)) return 1;
    }
    return 0;
}

/* Calls found(field, value, data, length) for each varint and length-delimited field. */
static int for_each_field(const uint8_t *p, uint32_t length, void *context,
                          void (*found)(void *, uint64_t, uint64_t, const uint8_t *, uint32_t))
{
    const uint8_t *end = p + length;
    while (p && p < end) {
        uint64_t key, value = 0;
        if (!get_varint(&p, end, &key)) return 0;
        switch (key & 7) {
        case 0: if (!get_varint(&p, end, &value)) return 0; found(context, key >> 3, value, NULL, 0); break;
        case 1: if (end - p < 8) return 0; p += 8; break;
        case 2:
            if (!get_varint(&p, end, &value) || (uint64_t)(end - p) < value) return 0;
            found(context, key >> 3, 0, p, (uint32_t)value); p += value; break;
        case 5: if (end - p < 4) return 0; p += 4; break;
        default: return 0;
        }
    }
    return 1;
}

static void topic_field(void *context, uint64_t field, uint64_t value, const uint8_t *data, uint32_t length)
{
    topic_t *t = context;
    (void)data; (void)length;
    if (field == FIELD_Topic_type) t->type = value;
    else if (field == FIELD_Topic_userspaceId) t->userspace_id = value;
    else if (field == FIELD_Topic_tresorId) t->tresor_id = value;
    else if (field == FIELD_Topic_id) t->id = value;
    else if (field == FIELD_Topic_id2) t->id2 = value;
    else if (field == FIELD_Topic_queryId) t->query_id = value;
}

typedef struct { char *text; } string_field_t;

static void profile_subdir_field(void *context, uint64_t field, uint64_t value, const uint8_t *data, uint32_t length)
{
    string_field_t *s = context;
    (void)value;
    if (field == FIELD_CreateUserspace_profileSubdir && data && length > 0) {
        free(s->text);
        s->text = malloc(length + 1);
        memcpy(s->text, data, length);
        s->text[length] = 0;
    }
}

/* ---------------------------------------------------------------- queues (engine_lock held) */

static uint8_t *copy_bytes(const uint8_t *data, uint32_t length)
{
    uint8_t *copy = malloc(length ? length : 1); /* never NULL, even for an empty buffer */
    if (length) memcpy(copy, data, length);
    return copy;
}

static int wants(const subscriber_t *s, uint64_t type)
{
    for (const subscription_t *x = s->subscriptions; x; x = x->next)
        if (x->all || x->type == type) return 1;
    return 0;
}

static void enqueue(subscriber_t *s, const uint8_t *topic, uint32_t topic_length, const uint8_t *payload, uint32_t payload_length)
{
    zenlavo_message *m = malloc(sizeof *m);
    m->topic.buffer = copy_bytes(topic, topic_length);
    m->topic.length = topic_length;
    m->message.buffer = copy_bytes(payload, payload_length);
    m->message.length = payload_length;
    queued_t *q = calloc(1, sizeof *q);
    q->message = m;
    if (s->tail) s->tail->next = q; else s->head = q;
    s->tail = q;
    s->count++;
    pthread_cond_broadcast(&s->changed);
}

static void publish(const topic_t *t, const writer_t *payload)
{
    writer_t topic = {0};
    encode_topic(&topic, t);
    for (subscriber_t *s = subscribers; s; s = s->next)
        if (!s->removed && wants(s, t->type))
            enqueue(s, topic.data, topic.length, payload ? payload->data : NULL, payload ? payload->length : 0);
    free(topic.data);
}

static void free_message(zenlavo_message *m)
{
    if (!m) return;
    free(m->topic.buffer);
    free(m->message.buffer);
    free(m);
}

static void clear_queue(subscriber_t *s)
{
    while (s->head) {
        queued_t *q = s->head;
        s->head = q->next;
        free_message(q->message);
        free(q);
    }
    s->tail = NULL;
    s->count = 0;
}

static subscriber_t *find_subscriber(uint64_t id)
{
    for (subscriber_t *s = subscribers; s; s = s->next)
        if (s->id == id && !s->removed) return s;
    return NULL;
}

/* ---------------------------------------------------------------- userspaces (engine_lock held) */

static userspace_t *find_userspace(uint64_t id)
{
    for (userspace_t *u = userspaces; u; u = u->next)
        if (u->id == id) return u;
    return NULL;
}

static userspace_t *new_userspace(char *profile_subdir)
{
    userspace_t *u = calloc(1, sizeof *u);
    u->id = ++last_userspace_id;
    u->profile_subdir = profile_subdir;
    u->next = userspaces;
    userspaces = u;
    return u;
}

static void remove_userspace(uint64_t id)
{
    for (userspace_t **u = &userspaces; *u; u = &(*u)->next) {
        if ((*u)->id == id) {
            userspace_t *gone = *u;
            *u = gone->next;
            free(gone->profile_subdir);
            free(gone);
            return;
        }
    }
}

/* ---------------------------------------------------------------- requests (engine_lock held) */

static void answer(const topic_t *request, uint64_t type, const writer_t *payload)
{
    topic_t reply = *request;
    reply.type = type;
    publish(&reply, payload);
}

static void answer_auto_login(const topic_t *request)
{
    writer_t result = {0}, payload = {0};
    int logged_in = 0;
    for (userspace_t *u = userspaces; u; u = u->next) {
        if (u->logged_in) {
            put_uint64(&result, FIELD_AutoLoginResultInner_loggedIn, u->id);
            logged_in = 1;
        }
    }
    if (!logged_in)
        put_uint64(&result, FIELD_AutoLoginResultInner_userspaceIdNotLoggedIn, new_userspace(NULL)->id);
    put_bytes(&payload, FIELD_AutoLoginResult_result, result.data, result.length);
    answer(request, request->type + 1, &payload);
    free(result.data);
    free(payload.data);
}

static void answer_create_userspace(const topic_t *request, const uint8_t *message, uint32_t length)
{
    writer_t payload = {0}, error = {0};
    string_field_t subdir = {0};
    for_each_field(message, length, &subdir, profile_subdir_field);
    int in_use = 0;
    for (userspace_t *u = userspaces; u && subdir.text; u = u->next)
        if (u->profile_subdir && strcmp(u->profile_subdir, subdir.text) == 0) in_use = 1;
    if (in_use) {
        put_uint64(&error, FIELD_Error_code, ENUM_Error_ErrorCode_AlreadyExists);
        put_bytes(&payload, FIELD_CreateUserspaceResult_error, error.data, error.length);
        free(subdir.text);
    } else {
        put_uint64(&payload, FIELD_CreateUserspaceResult_result, new_userspace(subdir.text)->id);
    }
    answer(request, request->type + 1, &payload);
    free(error.data);
    free(payload.data);
}

static void handle_request(const topic_t *request, const uint8_t *message, uint32_t length)
{
    userspace_t *u = find_userspace(request->userspace_id);

    if (request->type == ENUM_Topic_Type_AutoLogin) { answer_auto_login(request); return; }
    if (request->type == ENUM_Topic_Type_CreateUserspace) { answer_create_userspace(request, message, length); return; }
    if (request->type == ENUM_Topic_Type_Login && u) u->logged_in = 1;
    if (request->type == ENUM_Topic_Type_Logout && u) u->logged_in = 0;
    if (request->type == ENUM_Topic_Type_DestroyUserspace) remove_userspace(request->userspace_id);

    for (size_t i = 0; i < sizeof multi_result_queries / sizeof multi_result_queries[0]; i++) {
        if (multi_result_queries[i][0] == request->type) {
            uint64_t key = multi_result_queries[i][3];
            uint64_t named = key == BY_TRESOR_ID ? request->tresor_id : key == BY_ID ? request->id
                           : key == BY_ID2 ? request->id2 : 1;
            if (named)
                answer(request, multi_result_queries[i][1], NULL);
            answer(request, multi_result_queries[i][2], NULL);
            return;
        }
    }
    answer(request, request->type + 1, NULL);
}

/* ---------------------------------------------------------------- the ten exported functions */

EXPORT int zenlavo_init(zenlavo_buffer config)
{
    (void)config; /* the stand-in has nothing to configure */
    pthread_mutex_lock(&engine_lock);
    initialized = 1;
    topic_t global_state = { .type = ENUM_Topic_Type_GlobalState };
    writer_t topic = {0};
    encode_topic(&topic, &global_state);
    free(global_state_topic);
    global_state_topic = topic.data;
    global_state_topic_length = topic.length;
    publish(&global_state, NULL);
    pthread_mutex_unlock(&engine_lock);
    return 0;
}

EXPORT uint64_t zenlavo_create_subscriber(void)
{
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = calloc(1, sizeof *s);
    s->id = ++last_subscriber_id;
    pthread_cond_init(&s->changed, NULL);
    s->next = subscribers;
    subscribers = s;
    pthread_mutex_unlock(&engine_lock);
    return s->id;
}

EXPORT void zenlavo_remove_subscriber(uint64_t id)
{
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = find_subscriber(id);
    if (s) {
        /* The struct stays until zenlavo_destroy, because a reader may still wait on it. */
        s->removed = 1;
        clear_queue(s);
        while (s->subscriptions) {
            subscription_t *x = s->subscriptions;
            s->subscriptions = x->next;
            free(x);
        }
        pthread_cond_broadcast(&s->changed);
    }
    pthread_mutex_unlock(&engine_lock);
}

EXPORT uint64_t zenlavo_subscribe(uint64_t id, zenlavo_buffer topic)
{
    uint64_t topic_id = 0;
    topic_t filter = {0};
    if (topic.buffer && topic.length && !for_each_field(topic.buffer, topic.length, &filter, topic_field))
        return 0;
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = find_subscriber(id);
    if (s) {
        subscription_t *x = calloc(1, sizeof *x);
        x->id = topic_id = ++last_topic_id;
        x->all = !(topic.buffer && topic.length); /* {NULL, 0} means all topics */
        x->type = filter.type;
        x->next = s->subscriptions;
        s->subscriptions = x;
        if (global_state_topic && wants(s, ENUM_Topic_Type_GlobalState))
            enqueue(s, global_state_topic, global_state_topic_length, NULL, 0);
    }
    pthread_mutex_unlock(&engine_lock);
    return topic_id;
}

EXPORT void zenlavo_unsubscribe(uint64_t id, uint64_t topic_id)
{
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = find_subscriber(id);
    for (subscription_t **x = s ? &s->subscriptions : NULL; x && *x; x = &(*x)->next) {
        if ((*x)->id == topic_id) {
            subscription_t *gone = *x;
            *x = gone->next;
            free(gone);
            break;
        }
    }
    pthread_mutex_unlock(&engine_lock);
}

EXPORT uint32_t zenlavo_get_number_of_messages(uint64_t id)
{
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = find_subscriber(id);
    uint32_t count = s ? s->count : 0;
    pthread_mutex_unlock(&engine_lock);
    return count;
}

/* msec < 0 waits until a message arrives, 0 only looks, > 0 waits at most that long. Returns NULL
 * when nothing arrived in time or the subscriber was removed. */
EXPORT zenlavo_message *zenlavo_get_message(uint64_t id, int64_t msec)
{
    struct timespec deadline;
    clock_gettime(CLOCK_REALTIME, &deadline);
    if (msec > 0) {
        deadline.tv_sec += msec / 1000;
        deadline.tv_nsec += (msec % 1000) * 1000000L;
        if (deadline.tv_nsec >= 1000000000L) { deadline.tv_sec++; deadline.tv_nsec -= 1000000000L; }
    }
    zenlavo_message *m = NULL;
    pthread_mutex_lock(&engine_lock);
    subscriber_t *s = find_subscriber(id);
    while (s && !s->removed && s->count == 0 && msec != 0) {
        int rc = msec < 0 ? pthread_cond_wait(&s->changed, &engine_lock)
                          : pthread_cond_timedwait(&s->changed, &engine_lock, &deadline);
        if (rc == ETIMEDOUT) break;
    }
    if (s && !s->removed && s->head) {
        queued_t *q = s->head;
        s->head = q->next;
        if (!s->head) s->tail = NULL;
        s->count--;
        m = q->message;
        free(q);
    }
    pthread_mutex_unlock(&engine_lock);
    return m;
}

EXPORT void zenlavo_free_message(zenlavo_message *message)
{
    free_message(message);
}

EXPORT void zenlavo_send_message(zenlavo_buffer topic, zenlavo_buffer message)
{
    topic_t t = {0};
    if (!topic.buffer || !for_each_field(topic.buffer, topic.length, &t, topic_field))
        return;
    pthread_mutex_lock(&engine_lock);
    /* Only requests are answered; a message without a query id (a Log, ...) needs no reply. */
    if (initialized && t.query_id != 0)
        handle_request(&t, message.buffer, message.length);
    pthread_mutex_unlock(&engine_lock);
}

EXPORT void zenlavo_destroy(void)
{
    pthread_mutex_lock(&engine_lock);
    initialized = 0;
    while (subscribers) {
        subscriber_t *s = subscribers;
        subscribers = s->next;
        clear_queue(s);
        while (s->subscriptions) {
            subscription_t *x = s->subscriptions;
            s->subscriptions = x->next;
            free(x);
        }
        pthread_cond_destroy(&s->changed);
        free(s);
    }
    while (userspaces) remove_userspace(userspaces->id);
    free(global_state_topic);
    global_state_topic = NULL;
    global_state_topic_length = 0;
    pthread_mutex_unlock(&engine_lock);
}
