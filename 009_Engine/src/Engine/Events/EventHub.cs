/*
 * Keeps a locked list of subscriptions and, on Publish, takes every one whose event type is the
 * published object's runtime type or a base of it, orders them by priority and hands each to
 * deliver. Blocking runs the handler through the context's Send and makes the publisher wait; the
 * other options queue a thread-pool item that sleeps the delay and then either posts to the
 * context (UIThread) or calls the handler directly. Handler exceptions are traced and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Engine.Events
{
    /// <summary>
    /// Delivers published events to the handlers subscribed to their type (or a base type), by
    /// priority, each on the thread its invoke option names: the thread pool, the UI thread
    /// (through SynchronizationContext) or the UI thread while the publisher waits.
    /// </summary>
    public class EventHub : IEventHub
    {
        private class Subscription
        {
            /// <summary>
            /// Matched by exact type in Unsubscribe and GetSubscriberCount, but by assignability in
            /// Publish.
            /// </summary>
            public Type EventType;
            public Delegate Handler;
            public InvokeOption Option;
            public InvokePriority Priority;
            /// <summary>
            /// Milliseconds slept before the handler runs; 0 means no sleep.
            /// </summary>
            public int Delay;
        }

        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        public EventHub()
        {
            // Captures the creating thread's context; if none is current it is null, and UIThread
            // then runs on the pool while Blocking runs on the publisher.
            SynchronizationContext = SynchronizationContext.Current;
        }

        public int GetSubscriberCount(Type type)
        {
            // Counts exact type matches only, so subscribers to a base type that Publish would
            // also reach are not counted.
            lock (m_Subscriptions)
                return m_Subscriptions.FindAll(s => s.EventType == type).Count;
        }

        public void Publish<T>()
        {
            // T needs a public parameterless constructor, or Activator throws.
            Publish(Activator.CreateInstance<T>());
        }

        public void Publish<T>(T eventData)
        {
            Publish(eventData, InvokeOption.Default);
        }

        /// <summary>
        /// Delivers eventData; an option other than Default overrides the subscribers' own.
        /// </summary>
        public void Publish<T>(T eventData, InvokeOption invokeOption)
        {
            // Uses the runtime type, so a handler subscribed for object receives every event; null
            // data falls back to T.
            Type type = eventData == null ? typeof(T) : eventData.GetType();
            List<Subscription> targets;
            // Copied under the lock, so handlers run without it and may subscribe or unsubscribe.
            lock (m_Subscriptions)
                targets = m_Subscriptions.FindAll(s => s.EventType.IsAssignableFrom(type));
            // stable: equal priorities keep the order they subscribed in
            targets.Sort((a, b) => b.Priority != a.Priority ? b.Priority.CompareTo(a.Priority) : m_Subscriptions.IndexOf(a).CompareTo(m_Subscriptions.IndexOf(b)));

            // Only Blocking deliveries finish in this order; pooled ones may run concurrently.
            foreach (Subscription s in targets)
                deliver(s, eventData, invokeOption == InvokeOption.Default ? s.Option : invokeOption);
        }

        public void Reset()
        {
            lock (m_Subscriptions)
                m_Subscriptions.Clear();
        }

        public void Subscribe<T>(Action<T> handler)
        {
            // Defaults: thread pool, Normal priority, no delay.
            Subscribe(handler, InvokeOption.ThreadPool, InvokePriority.Normal, 0);
        }

        public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption)
        {
            Subscribe(handler, invokeOption, InvokePriority.Normal, 0);
        }

        public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority)
        {
            Subscribe(handler, invokeOption, priority, 0);
        }

        public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, int delay)
        {
            Subscribe(handler, invokeOption, InvokePriority.Normal, delay);
        }

        public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority, int delay)
        {
            // Duplicates are not checked: subscribing the same handler twice calls it twice.
            lock (m_Subscriptions)
                m_Subscriptions.Add(new Subscription { EventType = typeof(T), Handler = handler, Option = invokeOption, Priority = priority, Delay = delay });
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            // Removes every matching entry, duplicates included.
            lock (m_Subscriptions)
                m_Subscriptions.RemoveAll(s => s.EventType == typeof(T) && s.Handler.Equals(handler));
        }

        private void deliver(Subscription s, object eventData, InvokeOption option)
        {
            SynchronizationContext context = SynchronizationContext;
            if (option == InvokeOption.Blocking)
            {
                // Sleeps on the publishing thread, so the publisher is held for the delay too.
                if (s.Delay > 0)
                    System.Threading.Thread.Sleep(s.Delay);
                if (context != null)
                    context.Send(_ => invoke(s, eventData), null);
                else
                    invoke(s, eventData);
                return;
            }

            // Publish returns without waiting for the handler.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (s.Delay > 0)
                    System.Threading.Thread.Sleep(s.Delay);
                if (option == InvokeOption.UIThread && context != null)
                    context.Post(__ => invoke(s, eventData), null);
                else
                    invoke(s, eventData);
            });
        }

        private static void invoke(Subscription s, object eventData)
        {
            try
            {
                // DynamicInvoke wraps a handler's exception in TargetInvocationException, which is
                // why the trace below reports InnerException.
                s.Handler.DynamicInvoke(eventData);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("EventHub: a " + s.EventType.Name + " handler failed: " + (ex.InnerException ?? ex).Message);
            }
        }
    }
}
