/*
 * Screen factory that the shell finds by its constant key. CreateScreen resolves an ActivationForm
 * from the Unity container and runs InitializeScreen with the given subject and state, so callers
 * receive a screen with its content already restored.
 */
using System.Windows;

using Unity;

using BelneLia.Visualisation.CommonShell;

namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
	public class ActivationFormFactory: IScreenFactory
	{
		#region FactoryKey
		public const string FactoryKey = @"BelneLia.ActivationDashboard.EnergyAnalysis.ActivationFormFactory.Key";
		public string Key { get { return FactoryKey; } }
		#endregion

		#region Default
		public static readonly ActivationFormFactory Default = new ActivationFormFactory();
		#endregion

		#region Constructors

		/// <summary>
		/// Private, so Default is the only instance.
		/// </summary>
		private ActivationFormFactory()
		{

		}

		#endregion

		public ScreenContentControl CreateScreen(IUnityContainer container, ScreenSubject screenSubject, ScreenState screenState)
		{
			ActivationForm screen = container.Resolve<ActivationForm>();
			screen.InitializeScreen(container, screenSubject, screenState);

			return screen;
		}

	}
}
