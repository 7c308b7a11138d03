using System.Windows;

using BelneLia.Activation.Presentation;

using Microsoft.Practices.Unity;

using BelneLia.Visualisation.CommonShell;


namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
	public class ActivationFormScreenSubject : ScreenSubject
	{
		public ActivationFormScreenSubject() {  }
	}
}
