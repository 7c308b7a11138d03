// Stand-in for the dashboard's service contracts (BelneLia.ActivationDashboard.Infrastructure.Services):
// the Energy Analysis agent, its event arguments and result, and the economic analysis agent.
using System;
using BelneLia.ActivationDashboard.Infrastructure.Controls;
using Belnelia.EnergyAnalysis.UserInterface;

namespace BelneLia.ActivationDashboard.Infrastructure.Services
{
	public interface IEnergyAnalysisAgent
	{
		event EventHandler TurnOnAutoRunModeEvent;
		event EventHandler StartRunningSimulationEvent;
		event EventHandler EndRunningSimulationEvent;
		event EventHandler StartLoadingAnalysisEvent;
		event EventHandler EndLoadingAnalysisEvent;
		event EventHandler StartExtractingDashboardResultsEvent;
		event EventHandler ShowDashboardResultsEvent;
		event EventHandler<AutoRunEventArgs> AutoRunEvent;
		event EventHandler ResetDashboardEvent;
		event EventHandler<UpdateDashboardStatusArgs> UpdateDashboardStatusEvent;
		event EventHandler<IsBusyEventArgs> CheckIfBusyEvent;

		bool IsInstalled { get; }
		bool IsReady { get; }
		bool IsInputComplete { get; }
		bool IsUtilitiesWarning { get; set; }
		bool IsExchangerWarning { get; set; }
		int LastOpenedTabIndex { get; set; }
		bool IsReloading { get; set; }

		ActivationResult RetrieveActivationResult();
		void StartAnalyze(bool updateDashboard, bool isReloading);
		void SaveAndCloseEAFiles();
		void RefreshIsAnalysisButtonEnabled(bool isEnabled);
		void InitializeEASettings(bool isOn);
		void UpdateLandingFormsEnabledState(UpdateLandingFormsEnabledStateArgs args);
		void ShowWarningForm(WarningType warningType);
		void OnShowHelpHtml(int helpTopic);
		void ShowEEIsBusyMessage();
	}

	public interface IEconomicAnalysisAgent
	{
		bool IsEconomicEvaluationBusy { get; }
	}

	public class ActivationResult
	{
		public string TotalFlowDifference { get; set; }
		public string TotalFlowSavingPercentDB { get; set; }
		public string TotalUnits { get; set; }
		public bool ShowWarning { get; set; }
	}

	public class IsBusyEventArgs : EventArgs
	{
		public bool IsBusy { get; set; }
	}

	public class AutoRunEventArgs : EventArgs
	{
		public bool IsAutoRun { get; set; }
	}

	public class UpdateDashboardStatusArgs : EventArgs
	{
		public StatusControlDisplayMode Mode { get; set; }
		public string Hint { get; set; }
	}

	public class UpdateLandingFormsEnabledStateArgs : EventArgs
	{
		public bool HasResult { get; set; }
	}
}
