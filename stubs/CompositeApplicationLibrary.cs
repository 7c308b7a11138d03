// Stand-in for the Composite Application Library (Microsoft.Practices.Composite): module attributes,
// IModule, the event aggregator's interface and its events.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Modularity
{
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
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
	public class CompositePresentationEvent<TPayload>
	{
		public void Publish(TPayload payload)
		{
		}
	}
}
