// Stand-in for the Activation Dashboard's infrastructure (BelneLia.ActivationDashboard.Infrastructure):
// the module base, the item factory, the On/Off switch, the dashboard item base and the dashboard's events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using BelneLia.ActivationDashboard.Infrastructure.Contracts;
using BelneLia.ActivationDashboard.Infrastructure.DashboardItems;
using BelneLia.Visualisation.CommonShell;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;

namespace BelneLia.ActivationDashboard.Infrastructure
{
	public abstract class DashboardItemModule : IModule
	{
		protected DashboardItemModule(IUnityContainer container)
		{
			Container = container;
		}

		protected IUnityContainer Container { get; private set; }

		public void Initialize()
		{
			RegisterDashboardItem(Container.Resolve<IDashboardItemFactory>());
			OnInitialized();
		}

		protected abstract void RegisterDashboardItem(IDashboardItemFactory factory);

		protected virtual void OnInitialized()
		{
		}
	}

	/// <summary>Resolves each registered item from the container and keeps it with its display index.</summary>
	public class DashboardItemFactory : IDashboardItemFactory
	{
		private readonly IUnityContainer _container;
		private readonly List<KeyValuePair<int, ContentDashboardItem>> _items = new List<KeyValuePair<int, ContentDashboardItem>>();

		public DashboardItemFactory(IUnityContainer container)
		{
			_container = container;
		}

		public IEnumerable<KeyValuePair<int, ContentDashboardItem>> Items
		{
			get { return _items; }
		}

		public void Register<T>(int displayIndex) where T : ContentDashboardItem
		{
			_items.Add(new KeyValuePair<int, ContentDashboardItem>(displayIndex, _container.Resolve<T>()));
		}
	}
}

namespace BelneLia.ActivationDashboard.Infrastructure.Contracts
{
	public interface IDashboardItemFactory
	{
		void Register<T>(int displayIndex) where T : ContentDashboardItem;
	}

	public interface IDashboardItemStateConverter
	{
		int TargetVersion { get; }
		string Convert(string sourceState);
	}
}

namespace BelneLia.ActivationDashboard.Infrastructure.Controls
{
	public enum StatusControlDisplayMode
	{
		CalculateOn,
		CalculateOff,
		Running,
		Reload,
		ReloadWithError,
		SimUpdatedMeteredExpectation,
		TextWithWarning
	}

	public enum OnOffState
	{
		OFF,
		ON
	}

	public class PropertyChangingRoutedEventArgs<T> : RoutedEventArgs
	{
		public PropertyChangingRoutedEventArgs(T newValue)
		{
			NewValue = newValue;
		}

		public T NewValue { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>A switch that a click turns, after StateChanging has let it.</summary>
	public class OnOffButtonControl : Button
	{
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(OnOffState),
			typeof(OnOffButtonControl), new FrameworkPropertyMetadata(OnOffState.OFF, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public OnOffButtonControl()
		{
			SetBinding(ContentProperty, new Binding("State") { Source = this });
		}

		public event EventHandler<PropertyChangingRoutedEventArgs<OnOffState>> StateChanging;

		public OnOffState State
		{
			get { return (OnOffState)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		protected override void OnClick()
		{
			var e = new PropertyChangingRoutedEventArgs<OnOffState>(State == OnOffState.ON ? OnOffState.OFF : OnOffState.ON);
			StateChanging?.Invoke(this, e);
			if (!e.Cancel)
			{
				State = e.NewValue;
			}
			base.OnClick();
		}
	}
}

namespace BelneLia.ActivationDashboard.Infrastructure.DashboardItems
{
	public class ContentDashboardItem : UserControl
	{
		/// <summary>The version of the state that SaveState writes.</summary>
		public const int StateVersion = 34;

		public static readonly DependencyProperty IsReadyProperty = DependencyProperty.Register("IsReady", typeof(bool), typeof(ContentDashboardItem));

		// CommandManager.RequerySuggested holds its handlers weakly: this reference keeps this one alive.
		private readonly EventHandler _requerySuggested;

		public ContentDashboardItem()
		{
			_requerySuggested = (sender, e) => OnCommandManagerRequerySuggested();
			CommandManager.RequerySuggested += _requerySuggested;
			MouseLeftButtonUp += (sender, e) => OnClicked(e.OriginalSource);
		}

		public bool IsExpanded { get; set; }

		public bool IsReady
		{
			get { return (bool)GetValue(IsReadyProperty); }
			set { SetValue(IsReadyProperty, value); }
		}

		public XElement SaveState()
		{
			return new XElement("Item", new XAttribute("Type", GetType().FullName), new XAttribute("Version", StateVersion), SaveStateOverride());
		}

		/// <summary>Brings a state that SaveState wrote to the current version, then restores it.</summary>
		public void RestoreState(XElement savedState)
		{
			int version = (int)savedState.Attribute("Version");
			string state = savedState.Value;
			foreach (IDashboardItemStateConverter converter in GetStateConverters().Where(c => c.TargetVersion > version).OrderBy(c => c.TargetVersion))
			{
				state = converter.Convert(state);
			}
			RestoreStateOverride(state);
		}

		public void CloseSimulatorCase()
		{
			OnSimulatorCaseClosed();
		}

		protected void ShowOrActivateScreen(IUnityContainer container, string factoryKey)
		{
			container.Resolve<IScreenFactoryCatalog>().ShowOrActivateScreen(container, factoryKey);
		}

		protected virtual void OnSimulatorCaseClosed()
		{
		}

		protected virtual void OnCommandManagerRequerySuggested()
		{
			IsReady = IsReady_RequerySuggested();
		}

		protected virtual bool IsReady_RequerySuggested()
		{
			return true;
		}

		protected virtual void OnClicked(object originalSource)
		{
		}

		protected virtual string SaveStateOverride()
		{
			return null;
		}

		protected virtual void RestoreStateOverride(string state)
		{
		}

		protected virtual IEnumerable<IDashboardItemStateConverter> GetStateConverters()
		{
			return Enumerable.Empty<IDashboardItemStateConverter>();
		}
	}
}

namespace BelneLia.ActivationDashboard.Infrastructure.Events
{
	public class PrepareForCheckpointEventArgs : EventArgs
	{
	}

	public class PrepareForCheckpointEvent : CompositePresentationEvent<PrepareForCheckpointEventArgs>
	{
	}

	public class EARuningStatusEventArgs : EventArgs
	{
		public bool CanGenerate { get; set; }
	}

	public class EARuningStatusEvent : CompositePresentationEvent<EARuningStatusEventArgs>
	{
	}
}
