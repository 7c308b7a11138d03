// Stand-in for the Energy Analyzer and the simulator behind the dashboard's agents: it reports the result
// that it was given, raises the agent's events in the order the real one does, and keeps what it is told.
using System;
using System.Windows;
using Belnelia.EnergyAnalysis.UserInterface;

namespace BelneLia.ActivationDashboard.Infrastructure.Services
{
	public class EnergyAnalysisAgent : IEnergyAnalysisAgent
	{
		private readonly ActivationResult _result;

		/// <param name="result">The Energy Analyzer's result, or null when it has none.</param>
		public EnergyAnalysisAgent(ActivationResult result)
		{
			_result = result;
		}

		public event EventHandler TurnOnAutoRunModeEvent;
		public event EventHandler StartRunningSimulationEvent;
		public event EventHandler EndRunningSimulationEvent;
		public event EventHandler StartLoadingAnalysisEvent;
		public event EventHandler EndLoadingAnalysisEvent;
		public event EventHandler StartExtractingDashboardResultsEvent;
		public event EventHandler ShowDashboardResultsEvent;
		public event EventHandler<AutoRunEventArgs> AutoRunEvent;
		public event EventHandler ResetDashboardEvent;
		public event EventHandler<UpdateDashboardStatusArgs> UpdateDashboardStatusEvent;
		public event EventHandler<IsBusyEventArgs> CheckIfBusyEvent;

		public bool IsInstalled { get { return true; } }
		public bool IsReady { get { return true; } }
		public bool IsInputComplete { get { return true; } }
		public bool IsUtilitiesWarning { get; set; }
		public bool IsExchangerWarning { get; set; }
		public int LastOpenedTabIndex { get; set; }
		public bool IsReloading { get; set; }
		public bool IsAnalysisButtonEnabled { get; private set; }
		public bool IsEASettingsOn { get; private set; }
		public UpdateLandingFormsEnabledStateArgs LandingFormsEnabledState { get; private set; }

		public ActivationResult RetrieveActivationResult()
		{
			return _result;
		}

		public void StartAnalyze(bool updateDashboard, bool isReloading)
		{
			Raise(StartLoadingAnalysisEvent);
			Raise(EndLoadingAnalysisEvent);
			Raise(StartExtractingDashboardResultsEvent);
			Raise(ShowDashboardResultsEvent);
		}

		/// <summary>What the simulator does on a run: asks whether the dashboard is busy, runs, then analyses when auto-run is on.</summary>
		public void RunSimulation()
		{
			IsBusyEventArgs busy = new IsBusyEventArgs();
			CheckIfBusyEvent?.Invoke(this, busy);
			if (busy.IsBusy)
			{
				return;
			}

			Raise(StartRunningSimulationEvent);
			Raise(EndRunningSimulationEvent);

			AutoRunEventArgs autoRun = new AutoRunEventArgs();
			AutoRunEvent?.Invoke(this, autoRun);
			if (autoRun.IsAutoRun)
			{
				StartAnalyze(true, false);
			}
		}

		public void SaveAndCloseEAFiles()
		{
			// This stand-in opens no Energy Analyzer files.
		}

		public void RefreshIsAnalysisButtonEnabled(bool isEnabled)
		{
			IsAnalysisButtonEnabled = isEnabled;
		}

		public void InitializeEASettings(bool isOn)
		{
			IsEASettingsOn = isOn;
		}

		public void UpdateLandingFormsEnabledState(UpdateLandingFormsEnabledStateArgs args)
		{
			LandingFormsEnabledState = args;
		}

		public void ShowWarningForm(WarningType warningType)
		{
			MessageBox.Show("Energy Analyzer warning form: " + warningType);
		}

		public void OnShowHelpHtml(int helpTopic)
		{
			MessageBox.Show("Energy Analyzer help topic: " + (EAHelpTopic)helpTopic);
		}

		public void ShowEEIsBusyMessage()
		{
			MessageBox.Show("The economic evaluation is busy: Energy Analysis cannot be turned on now.");
		}

		private void Raise(EventHandler handler)
		{
			handler?.Invoke(this, EventArgs.Empty);
		}
	}

	public class EconomicAnalysisAgent : IEconomicAnalysisAgent
	{
		public bool IsEconomicEvaluationBusy { get { return false; } }
	}
}
