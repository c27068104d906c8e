// Stand-in for Prism.Events (Prism.Core 6.3): EventAggregator and PubSubEvent, publishing on the
// publisher's thread. A subscriber is held weakly unless it asks to be kept alive, as in Prism.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<Func<Delegate>> subscriptions = new List<Func<Delegate>>();

        protected void AddSubscription(Delegate action, bool keepSubscriberReferenceAlive)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            Func<Delegate> reference = () => action;
            if (!keepSubscriberReferenceAlive && action.Target != null)
            {
                var target = new WeakReference(action.Target);
                var method = action.Method;
                var type = action.GetType();
                reference = () => target.Target is object alive ? Delegate.CreateDelegate(type, alive, method) : null;
            }
            lock (subscriptions) subscriptions.Add(reference);
        }

        /// <summary>The live subscribers; those whose target was collected are dropped.</summary>
        protected List<TDelegate> LiveSubscribers<TDelegate>() where TDelegate : Delegate
        {
            var live = new List<TDelegate>();
            lock (subscriptions)
            {
                for (int i = subscriptions.Count - 1; i >= 0; i--)
                {
                    if (subscriptions[i]() is TDelegate action) live.Insert(0, action);
                    else subscriptions.RemoveAt(i);
                }
            }
            return live;
        }
    }

    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// Subscribe returns nothing here, so there is no SubscriptionToken and no Unsubscribe,
        /// while Prism's Subscribe returns a token. This non-generic event also lacks Prism's
        /// overload that takes only the action.
        /// </summary>
        public void Subscribe(Action action, bool keepSubscriberReferenceAlive) => AddSubscription(action, keepSubscriberReferenceAlive);

        public void Publish()
        {
            foreach (var action in LiveSubscribers<Action>()) action();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>
        /// There is no ThreadOption or filter argument, so every subscriber runs on the publisher's
        /// thread with every payload. Prism can also dispatch to the UI or a background thread and
        /// filter payloads.
        /// </summary>
        public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive = false) => AddSubscription(action, keepSubscriberReferenceAlive);

        public void Publish(TPayload payload)
        {
            foreach (var action in LiveSubscribers<Action<TPayload>>()) action(payload);
        }
    }

    public class EventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        /// <summary>One instance per event type, made on first request.</summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }
}
