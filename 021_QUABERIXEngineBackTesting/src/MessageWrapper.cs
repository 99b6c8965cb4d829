/*
 * Buffers messages from any thread and delivers them in batches about once a second through
 * MessageEvent. Messages arrive either as ready objects or as JSON strings with type, time and msg
 * fields. The strings are parsed into progress, log, result or unknown messages. A one-shot timer
 * drains the buffer and re-arms itself after each delivery.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Threading;

namespace QUABERIX.Engine.BackTesting
{
    public class MessageWrapper
    {
        public event EventHandler<List<IMessage>> MessageEvent;

        public ConcurrentBag<IMessage> _messages;

        private Timer _timer = null;

        public MessageWrapper()
        {
            _messages = new ConcurrentBag<IMessage>();
            // Period -1 makes the timer fire once. Timer_Tick re-arms it, so ticks never overlap
            // and the next one starts a second after the previous one finished.
            _timer = new System.Threading.Timer(this.Timer_Tick, null, 1000, -1);
        }

        public void SendMessage(IMessage message)
        {
            _messages.Add(message);
        }

        public void SendMessage(string message)
        {
            RawMessage raw = ParseMessage(message);
            switch (raw.Type)
            {
                case MessageType.Progress:
                    decimal progress;
                    // A progress value that does not parse as a decimal is dropped.
                    bool canConvert = decimal.TryParse(raw.Messgae, out progress);
                    if (canConvert)
                    {
                        _messages.Add(new ProgressMessage(raw.Time, progress));
                    }
                    break;
                case MessageType.Log:
                    _messages.Add(new LogMessage(raw.Time, raw.Messgae));
                    break;
                case MessageType.Result:
                    // Single quotes wrapping the JSON payload are stripped before deserializing.
                    ResultMessage result = JsonConvert.DeserializeObject<ResultMessage>(raw.Messgae.Trim('\''));
                    _messages.Add(result);
                    break;
                default:
                    // Keeps the whole original string, not just the msg field.
                    _messages.Add(new UnknownMessage(raw.Time, message));
                    break;
            }
        }

        private List<IMessage> GetMessages()
        {
            List<IMessage> messages = new List<IMessage>();
            IMessage message = null;
            // TryTake returns items in no set order, so a batch need not follow send order.
            while (_messages.TryTake(out message))
            {
               messages.Add(message);
            }
            return messages;
        }


        private void Timer_Tick(object o)
        {
            List<IMessage> msg = this.GetMessages();
            // Empty batches raise no event.
            if (msg != null && msg.Count > 0)
            {
                this.OnMessageEvent(msg);
            }
            _timer.Change(1000, -1);
        }

        protected virtual void OnMessageEvent(List<IMessage> messages)
        {
            MessageEvent?.Invoke(this, messages);
        }

        private static RawMessage ParseMessage(string message)
        {
            return JsonConvert.DeserializeObject<RawMessage>(message);
        }

    }

    class RawMessage
    {
        [JsonProperty("type")]
        public MessageType Type { get; set; }
        [JsonProperty("time")]
        public DateTime Time { get; set; }
        [JsonProperty("msg")]
        public string Messgae { get; set; }
    }
}
