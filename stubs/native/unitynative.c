/* Stand-in for the engine's small native part: UnitySendMessage, by which a native plugin answers a
   GameObject's method. The engine stand-in (EngineHost) registers the sink and delivers at the next frame. */
typedef void (*message_sink)(const char *obj, const char *method, const char *msg);

static message_sink sink;

void UnitySetMessageSink(message_sink s) { sink = s; }

void UnitySendMessage(const char *obj, const char *method, const char *msg)
{
    if (sink) sink(obj, method, msg);
}
