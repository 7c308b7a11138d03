/*
 * Screen subject type with nothing beyond a parameterless constructor.
 */
using System.Windows;


using Unity;

using BelneLia.Visualisation.CommonShell;


namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
	public class ActivationFormScreenSubject : ScreenSubject
	{
		public ActivationFormScreenSubject() {  }
	}
}
