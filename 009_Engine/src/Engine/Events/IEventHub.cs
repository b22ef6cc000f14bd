using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Engine.Events;

namespace Engine.Events
{
    /// <summary>
    /// Defines the event hub that is used to subscribe events and publish events.
    /// </summary>
    public interface IEventHub
    {
        /// <summary>
        /// Gets or sets the synchronization context that will be used while publishing the event with UIThread or Blocking.
        /// </summary>
        SynchronizationContext SynchronizationContext { get; set; }
        /// <summary>
        /// Gets the subscriber count of specified event type.
        /// </summary>
        /// <param name="type">The event data type.</param>
        /// <returns>The subscriber count.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        int GetSubscriberCount(Type type);

        /// <summary>
        /// Publishes an event without event data.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        void Publish<T>();

        /// <summary>
        /// Publishes an event with event data using ThreadPool.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="eventData">The event data object.</param>
        void Publish<T>(T eventData);

        /// <summary>
        /// Publishes an event with event data and invoke option.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="eventData">The event data object.</param>
        /// <param name="invokeOption">Invokation option.</param>
        void Publish<T>(T eventData, InvokeOption invokeOption);

        /// <summary>
        /// Resets the event hub (unsubscribe all event subscriptions).
        /// </summary>
        void Reset();

        /// <summary>
        /// Subscribes an event that will be invoked with ThreadPool.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate.</param>
        void Subscribe<T>(Action<T> handler);

        /// <summary>
        /// Subscribes an event that will be invoked with the specified invokeOption and default priority.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate.</param>
        /// <param name="invokeOption">Invokation option.</param>
        void Subscribe<T>(Action<T> handler, InvokeOption invokeOption);

        /// <summary>
        /// Subscribes an event that will be invoked with the specified invokeOption and priority.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate.</param>
        /// <param name="invokeOption">Invokation option.</param>
        /// <param name="priority">The priority that a handler will be orderd in the invocation list.</param>
        void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority);

        /// <summary>
        /// Subscribes an event that will be invoked with the specified invokeOption and priority after a delay.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate.</param>
        /// <param name="invokeOption">Invokation option.</param>
        /// <param name="priority">The priority that a handler will be orderd in the invocation list.</param>
        /// <param name="delay">The delay milliseconds that the event handler can be invoked.</param>
        void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority, int delay);

        /// <summary>
        /// Subscribes an event that will be invoked with the specified invokeOption after a delay and proir priority.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate.</param>
        /// <param name="invokeOption">Invokation option.</param>
        /// <param name="delay">The delay milliseconds that the event handler can be invoked.</param>
        void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, int delay);

        /// <summary>
        /// Unsubscribes an event.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event handler delegate that has been subscribed.</param>
        void Unsubscribe<T>(Action<T> handler);
    }
}
