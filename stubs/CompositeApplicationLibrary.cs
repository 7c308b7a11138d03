// Stand-in for the Composite Application Library (Microsoft.Practices.Composite): module attributes,
// IModule, the event aggregator and its events.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Modularity
{
	/// <summary>
	/// Imitates the library's module and event types; this Subscribe returns no token and holds
	/// actions strongly, unlike the library's, which returns one and holds weakly by default.
	/// </summary>
	public interface IModule
	{
		void Initialize();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ModuleAttribute : Attribute
	{
		public string ModuleName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ModuleDependencyAttribute : Attribute
	{
		public ModuleDependencyAttribute(string moduleName)
		{
			ModuleName = moduleName;
		}

		public string ModuleName { get; private set; }
	}
}

namespace Microsoft.Practices.Composite.Events
{
	public interface IEventAggregator
	{
		TEvent GetEvent<TEvent>() where TEvent : new();
	}

	/// <summary>Holds one event object for each event type.</summary>
	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

		public TEvent GetEvent<TEvent>() where TEvent : new()
		{
			object existing;
			if (!_events.TryGetValue(typeof(TEvent), out existing))
			{
				existing = new TEvent();
				_events.Add(typeof(TEvent), existing);
			}
			return (TEvent)existing;
		}
	}
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
	public class CompositePresentationEvent<TPayload>
	{
		private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

		public void Subscribe(Action<TPayload> action)
		{
			_subscribers.Add(action);
		}

		public void Publish(TPayload payload)
		{
			foreach (Action<TPayload> action in _subscribers.ToArray())
			{
				action(payload);
			}
		}
	}
}
