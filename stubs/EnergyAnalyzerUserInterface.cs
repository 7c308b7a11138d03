// Stand-in for the Energy Analyzer's user interface (Belnelia.EnergyAnalysis.UserInterface):
// the landing page that ActivationForm hosts, its first-use flag, help topics and warning types.
using System.Windows.Controls;
using System.Windows.Media;
using BelneLia.Visualisation.CommonShell;
using BelneLia.Visualisation.UICommon;

namespace Belnelia.EnergyAnalysis.UserInterface
{
	public static class Landing_Configuration
	{
		public static bool FirstUse { get; set; }
	}

	public enum EAHelpTopic
	{
		FirstUse_WithResult,
		FirstUse_NoResult
	}

	public enum WarningType
	{
		None,
		Exchanger,
		Utilities
	}
}

namespace Belnelia.EnergyAnalysis.UserInterface.ItemPages
{
	public class Landing_Template : UserControl, IShellZoomable
	{
		private object[] _state = new object[6];

		public Landing_Template()
		{
			Content = new TextBlock { Text = "Energy Analyzer landing page (stand-in)", Margin = new System.Windows.Thickness(20) };
		}

		public bool IsFindingDesignChanges()
		{
			return false;
		}

		public void UnRegisterEvents()
		{
		}

		public void Restore(UIScreenState screenState)
		{
			_state = (object[])screenState.ContentState;
		}

		/// <summary>The six items of the page's state, as Restore gave them.</summary>
		public object[] Save()
		{
			return _state;
		}

		public void Zoom(double zoom)
		{
			LayoutTransform = new ScaleTransform(zoom, zoom);
		}
	}
}
