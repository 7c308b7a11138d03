// Stand-in for the suite's Common Shell (BelneLia.Visualisation.CommonShell and .UICommon):
// the screens that the shell hosts, their factories and the zoom that it hands them.
using System.ComponentModel;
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
	}
}

namespace BelneLia.Visualisation.UICommon
{
	public class UIScreenState : BelneLia.Visualisation.CommonShell.ScreenState
	{
		public object ContentState { get; set; }
	}
}
