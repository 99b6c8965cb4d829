# Stand-in for the IQEngine Python SDK (qpython.keys): keyStore.keyGet(context, key) gives the runner
# whose handler passes the engine's event records to the client's context (IQEContext.PushMessage,
# a JSON array).
import json


class Runner(object):
    def __init__(self, context, key):
        self.context = context
        self.key = key

    def handler(self, events):
        self.context.PushMessage(json.dumps(events))


class keyStore(object):
    @staticmethod
    def keyGet(context, key):
        return Runner(context, key)
