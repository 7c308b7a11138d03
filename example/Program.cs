// The shell's part and no more: creates the container and the stand-ins of stubs/, loads the module and
// shows its dashboard items, saving and restoring their state in the user's local application data.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using BelneLia.ActivationDashboard.Infrastructure;
using BelneLia.ActivationDashboard.Infrastructure.Contracts;
using BelneLia.ActivationDashboard.Infrastructure.DashboardItems;
using BelneLia.ActivationDashboard.Infrastructure.Events;
using BelneLia.ActivationDashboard.Infrastructure.Services;
using BelneLia.Visualisation.CommonShell;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace BelneLia.ActivationDashboard.EnergyAnalysis.Example
{
	/// <summary>
	/// Builds a Unity container with the event aggregator, screen catalog, item factory and both
	/// analysis agents, then has the resolved Module fill the factory with dashboard items. The
	/// items are shown under two buttons in a window whose title follows the run-status event. Each
	/// item's XML state is restored at start by type name and saved when the window closes.
	/// </summary>
	public static class Program
	{
		/// <param name="args">The Energy Analyzer's result: savings difference, saving percent, units, and true when it has warnings; none for no result.</param>
		[STAThread]
		public static void Main(string[] args)
		{
			// With fewer than four arguments the agent gets no result; a fourth argument that is
			// neither true nor false makes bool.Parse throw before any window is shown.
			ActivationResult result = args.Length < 4 ? null : new ActivationResult
			{
				TotalFlowDifference = args[0],
				TotalFlowSavingPercentDB = args[1],
				TotalUnits = args[2],
				ShowWarning = bool.Parse(args[3])
			};
			EnergyAnalysisAgent agent = new EnergyAnalysisAgent(result);

			IUnityContainer container = new UnityContainer();
			DashboardItemFactory factory = new DashboardItemFactory(container);
			container.RegisterSingleton<IEventAggregator, EventAggregator>();
			container.RegisterSingleton<IScreenFactoryCatalog, ScreenFactoryCatalog>();
			container.RegisterInstance<IDashboardItemFactory>(factory);
			container.RegisterInstance<IEnergyAnalysisAgent>(agent);
			container.RegisterSingleton<IEconomicAnalysisAgent, EconomicAnalysisAgent>();

			Window window = new Window { Title = "Activation Dashboard", Width = 400, SizeToContent = SizeToContent.Height };
			// Subscribed before Initialize, so a status published while the module starts already
			// updates the title.
			container.Resolve<IEventAggregator>().GetEvent<EARuningStatusEvent>().Subscribe(e =>
				window.Title = "Activation Dashboard - report " + (e.CanGenerate ? "can" : "cannot") + " be generated");

			container.Resolve<Module>().Initialize();
			// Items is read as key/value pairs and shown in descending key order; this one array
			// then drives restoring, saving and closing cases.
			ContentDashboardItem[] items = factory.Items.OrderByDescending(item => item.Key).Select(item => item.Value).ToArray();

			string stateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"BelneLia", "ActivationDashboard.EnergyAnalysis.Example.xml");
			if (File.Exists(stateFile))
			{
				XElement saved = XElement.Load(stateFile);
				foreach (ContentDashboardItem item in items)
				{
					// The first saved element whose Type attribute equals the item's full type
					// name is used; items without a match keep their current state.
					XElement itemState = saved.Elements().FirstOrDefault(e => (string)e.Attribute("Type") == item.GetType().FullName);
					if (itemState != null)
					{
						item.RestoreState(itemState);
					}
				}
			}
			window.Closed += (sender, e) =>
			{
				// The folder may not exist on the first run, and Save would fail without it.
				Directory.CreateDirectory(Path.GetDirectoryName(stateFile));
				new XElement("Dashboard", items.Select(item => item.SaveState())).Save(stateFile);
			};

			Button runSimulation = new Button { Content = "Run simulation" };
			runSimulation.Click += (sender, e) => agent.RunSimulation();
			Button closeCase = new Button { Content = "Close case" };
			closeCase.Click += (sender, e) =>
			{
				foreach (ContentDashboardItem item in items)
				{
					item.CloseSimulatorCase();
				}
			};

			StackPanel panel = new StackPanel();
			panel.Children.Add(runSimulation);
			panel.Children.Add(closeCase);
			foreach (ContentDashboardItem item in items)
			{
				panel.Children.Add(item);
			}
			window.Content = panel;
			new Application { ShutdownMode = ShutdownMode.OnMainWindowClose }.Run(window);
		}
	}
}
