// Stand-in for the suite's Common Shell (BelneLia.Visualisation.CommonShell and .UICommon):
// the screens that the shell hosts, their factories and catalog, and the zoom that it hands them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace BelneLia.Visualisation.CommonShell
{
	public class ScreenSubject
	{
	}

	public class ScreenState
	{
	}

	public interface IShellZoomable
	{
		void Zoom(double zoom);
	}

	public interface IScreenFactory
	{
		string Key { get; }
		ScreenContentControl CreateScreen(IUnityContainer container, ScreenSubject screenSubject, ScreenState screenState);
	}

	public interface IScreenFactoryCatalog
	{
		void RegisterScreenFactory(IScreenFactory factory);
		void ShowOrActivateScreen(IUnityContainer container, string key);
	}

	/// <summary>Shows each key's screen in a window of its own, and keeps its state once that window has closed.</summary>
	public class ScreenFactoryCatalog : IScreenFactoryCatalog
	{
		private readonly Dictionary<string, IScreenFactory> _factories = new Dictionary<string, IScreenFactory>();
		private readonly Dictionary<string, Window> _windows = new Dictionary<string, Window>();
		private readonly Dictionary<string, ScreenState> _states = new Dictionary<string, ScreenState>();

		public void RegisterScreenFactory(IScreenFactory factory)
		{
			_factories[factory.Key] = factory;
		}

		public void ShowOrActivateScreen(IUnityContainer container, string key)
		{
			Window window;
			if (_windows.TryGetValue(key, out window))
			{
				window.Activate();
				return;
			}

			ScreenState state;
			_states.TryGetValue(key, out state);
			ScreenContentControl screen = _factories[key].CreateScreen(container, null, state);
			window = new Window { Title = key, Content = screen, Width = 800, Height = 600 };
			window.Closing += (sender, e) => screen.OnClosing(e);
			window.Closed += (sender, e) =>
			{
				_windows.Remove(key);
				_states[key] = screen.SaveState();
			};
			_windows.Add(key, window);
			window.Show();
		}
	}

	public class ScreenContentControl : ContentControl
	{
		private double _zoom = 1;

		public event CancelEventHandler Closing;

		public double Zoom
		{
			get { return _zoom; }
			set
			{
				double oldValue = _zoom;
				_zoom = value;
				if (oldValue != value)
				{
					OnZoomChanged(oldValue, value);
				}
			}
		}

		public virtual void InitializeScreen(IUnityContainer container, ScreenSubject screenSubject, ScreenState screenState)
		{
		}

		public virtual ScreenState SaveState()
		{
			return null;
		}

		protected virtual void OnZoomChanged(double oldValue, double newValue)
		{
		}

		internal void OnClosing(CancelEventArgs e)
		{
			Closing?.Invoke(this, e);
		}
	}
}

namespace BelneLia.Visualisation.UICommon
{
	public class UIScreenState : BelneLia.Visualisation.CommonShell.ScreenState
	{
		public object ContentState { get; set; }
	}
}
