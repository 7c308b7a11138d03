/*
 * Shows an energy-analysis dashboard tile that follows an injected analysis agent. The agent
 * raises events, and the handlers here turn them into RunningStatus values. ShowResults pulls the
 * agent's activation result into MWValue, SavingPercent and UtilitySavingsUnits, which the view
 * binds through PropertyChanged. The on/off switch drives the work: turning it ON publishes a
 * checkpoint-preparation event and starts analysis, while turning it OFF queues clearing of the
 * shown values and saving and closing of files. Subscriptions are attached on Loaded and removed
 * on Unloaded or before the agent is replaced. The tile's state round-trips through a small XML
 * document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using BelneLia.ActivationDashboard.Infrastructure;
using BelneLia.ActivationDashboard.Infrastructure.Contracts;
using BelneLia.ActivationDashboard.Infrastructure.Controls;
using BelneLia.ActivationDashboard.Infrastructure.DashboardItems;
using BelneLia.ActivationDashboard.Infrastructure.Events;
using BelneLia.ActivationDashboard.Infrastructure.Services;
using Belnelia.EnergyAnalysis.UserInterface;
using BelneLia.Visualisation.CommonShell;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;
using System.Linq.Expressions;
using BelneLia.AspenPlus.MMControls;
using System.Xml.Linq;
using System.Globalization;

namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
	/// <summary>
	/// Interaction logic for DashboardItem.xaml
	/// </summary>
	public partial class DashboardItem : ContentDashboardItem, INotifyPropertyChanged
	{
        /// <summary>
        /// Unit label used whenever no result supplies one; it is restored on switch-off, on case
        /// close, and when ShowResults gets no result.
        /// </summary>
        private const string DEFAUT_UTILITY_SAVINGS_UNITS = "MW";

		private readonly IUnityContainer _unityContainer;
        private IEnergyAnalysisAgent _agent;
        /// <summary>
        /// Stays true until a click initializes the agent's settings. Switch-off and case close set
        /// it back to true, so the next click initializes again.
        /// </summary>
        private bool _firstTimeClick = true;

        private bool _isInstalled;
        private RunningStatus _status;
        private OnOffState _onOffState;

        /// <summary>
        /// Backing fields for the bound result values; null means there is nothing to show.
        /// </summary>
        private double? _mwValue;
        private string _utilitySavingsUnits = DEFAUT_UTILITY_SAVINGS_UNITS;
        public double? _savingPercent;


        [Dependency]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnergyAnalysisAgent Agent
        {
            get { return _agent; }
            set
            {
                // Unsubscribing from the old agent before the swap stops its events reaching this
                // tile; RegisterEvents then subscribes to the new agent and does nothing for null.
                UnregisterEvents();
                _agent = value;
                RegisterEvents();
            }
        }

        /// <summary>
        /// Subscribes the same set of handlers that UnregisterEvents removes; the two lists must
        /// stay in step or a handler would outlive its agent or be attached twice.
        /// </summary>
        private void RegisterEvents()
        {
            if (_agent != null)
            {
                _agent.TurnOnAutoRunModeEvent += _agent_TurnOnAutoRunModeEvent;

                _agent.StartRunningSimulationEvent += _agent_StartRunningSimulationEvent;
                _agent.EndRunningSimulationEvent += _agent_EndRunningSimulationEvent;

                _agent.StartLoadingAnalysisEvent += _agent_StartLoadingAnalysisEvent;
                _agent.EndLoadingAnalysisEvent += _agent_EndLoadingAnalysisEvent;

                _agent.StartExtractingDashboardResultsEvent += _agent_StartExtractingDashboardResultsEvent;
                _agent.ShowDashboardResultsEvent += _agent_ShowDashboardResultsEvent;

                _agent.AutoRunEvent += _agent_AutoRunEvent;

                _agent.ResetDashboardEvent += _agent_ResetDashboardEvent;

                _agent.UpdateDashboardStatusEvent += _agent_UpdateDashboardStatusEvent;
                _agent.CheckIfBusyEvent += _agent_CheckIfBusyEvent;
            }
        }

        void _agent_CheckIfBusyEvent(object sender, IsBusyEventArgs e)
        {
            // Sets IsBusy to true only for the four in-progress statuses; otherwise it leaves
            // whatever value the caller put in the args.
            if (Status == RunningStatus.RunningSimulation
                || Status == RunningStatus.LoadingAnalysis
                || Status == RunningStatus.Extracting
                || Status == RunningStatus.Stopping)
            {
                e.IsBusy = true;
            }
        }

        void _agent_UpdateDashboardStatusEvent(object sender, UpdateDashboardStatusArgs e)
        {
            // Warning hints matter only while the switch is ON, and other hints or modes are
            // ignored. "SimChanged" never overwrites the configuration-changed warning, but a
            // later "ConfigurationChanged" does overwrite a sim-changed one.
            if (e.Mode == StatusControlDisplayMode.TextWithWarning
                && OnOffState == OnOffState.ON)
            {
                if (e.Hint == "ConfigurationChanged")
                {
                    Status = RunningStatus.TextWithWarning_Configuration_Changed;
                }
                else if (e.Hint == "SimChanged"
                        && Status != RunningStatus.TextWithWarning_Configuration_Changed)
                {
                    Status = RunningStatus.TextWithWarning_Sim_Changed;
                }
            }
        }

        void _agent_StartRunningSimulationEvent(object sender, EventArgs e)
        {
            Status = RunningStatus.RunningSimulation;
        }

        void _agent_EndRunningSimulationEvent(object sender, EventArgs e)
        {
            // Clears only a status that is still RunningSimulation, so a status set in between by
            // another event, such as LoadingAnalysis, survives.
            if (Status == RunningStatus.RunningSimulation)
            {
                Status = RunningStatus.None;
            }
        }

        void _agent_StartLoadingAnalysisEvent(object sender, EventArgs e)
        {
            Status = RunningStatus.LoadingAnalysis;
        }

        void _agent_EndLoadingAnalysisEvent(object sender, EventArgs e)
        {
            // Unlike the end-of-simulation handler, this resets the status whatever it currently
            // is.
            Status = RunningStatus.None;
        }

        void _agent_StartExtractingDashboardResultsEvent(object sender, EventArgs e)
        {
            Status = RunningStatus.Extracting;
        }

        void _agent_TurnOnAutoRunModeEvent(object sender, EventArgs e)
        {
            // Flips the switch without the OnOffState setter, so no checkpoint event is published
            // and no analysis is started.
            if (OnOffState != OnOffState.ON)
            {
                TurnOnOnOffControlOnly();
            }
        }

        void _agent_AutoRunEvent(object sender, AutoRunEventArgs e)
        {
            // Auto-run is reported as on exactly when the switch is ON.
            e.IsAutoRun = OnOffState == OnOffState.ON;
        }

        void _agent_ResetDashboardEvent(object sender, EventArgs e)
        {
            ResetDashboard();
        }

        void _agent_ShowDashboardResultsEvent(object sender, EventArgs e)
        {
            ShowResults();
        }

        public void ShowResults()
        {
            // With the switch OFF, or no agent set, nothing is touched and the old values stay.
            if (OnOffState == OnOffState.OFF)
            {
                return;
            }

            if (_agent != null)
            {
                bool mwHasValue = false;
                bool percentHasValue = false;
                bool unitsHasValue = false;

                ActivationResult result = _agent.RetrieveActivationResult();
                if (result != null)
                {
                    string totalDifference = result.TotalFlowDifference;
                    string savingsPercent = result.TotalFlowSavingPercentDB;
                    double difference;
                    // Without a format provider, double.TryParse uses the current culture, while
                    // save and restore below use the invariant culture. For example, "12.5" is
                    // shown as 12.5, but an empty or unparsable string leaves mwHasValue false, so
                    // MWValue is cleared below.
                    if (!string.IsNullOrEmpty(totalDifference) &&
                        double.TryParse(totalDifference, out difference))
                    {
                        MWValue = difference;
                        mwHasValue = true;
                    }

                    double savings;
                    if (!string.IsNullOrEmpty(savingsPercent) &&
                        double.TryParse(savingsPercent, out savings))
                    {
                        SavingPercent = savings;
                        percentHasValue = true;
                    }

                    // Units are taken as given, even null or empty, whenever a result exists.
                    UtilitySavingsUnits = result.TotalUnits;
                    unitsHasValue = true;

                    // A warning makes the run DoneWithError, and through the Status setter that
                    // also tells the report model it cannot generate.
                    if (result.ShowWarning)
                    {
                        Status = RunningStatus.DoneWithError;
                    }
                    else
                    {
                        Status = RunningStatus.Done;
                    }
                }

                // These fallbacks also run when the result is null, so all three values fall back
                // to null or the default unit and no stale numbers remain.
                if (!mwHasValue)
                {
                    MWValue = null;
                }

                if (!percentHasValue)
                {
                    SavingPercent = null;
                }

                if (!unitsHasValue)
                {
                    UtilitySavingsUnits = DEFAUT_UTILITY_SAVINGS_UNITS;
                }
            }
        }

        public bool IsInstalled
        {
            get { return _isInstalled; }
            set
            {
                _isInstalled = value;
                OnPropertyChanged("IsInstalled");
            }
        }

        public string UtilitySavingsUnits
        {
            get { return _utilitySavingsUnits; }
            set
            {
                _utilitySavingsUnits = value;
                OnPropertyChanged("UtilitySavingsUnits");
            }
        }


        public RunningStatus Status
        {
            get { return _status; }
            set
            {
                // The setter never compares with the old value, so every assignment notifies the
                // view and publishes a report event.
                _status = value;
                OnPropertyChanged("Status");

                //publish the status to report model, if the status is DoneWithError which means the optimization analysis failed, we tell the report model to disable generation report
                EARuningStatusEventArgs eventStatus = new EARuningStatusEventArgs();
                // Only DoneWithError disables report generation; every other status enables it.
                eventStatus.CanGenerate = !(value == RunningStatus.DoneWithError);
                this._unityContainer.Resolve<IEventAggregator>().GetEvent<EARuningStatusEvent>().Publish(eventStatus);
            }
        }

        public OnOffState OnOffState
        {
            get
            {
                return _onOffState;
            }
            set
            {
                // Assigning the current value does nothing, so none of the side effects below run.
                if (_onOffState != value)
                {
                    // The checkpoint event goes out before the field changes and before analysis
                    // starts.
                    if (value == OnOffState.ON)
                    {
                        // clear the check point first
                        _unityContainer.Resolve<IEventAggregator>().GetEvent<PrepareForCheckpointEvent>().Publish(new PrepareForCheckpointEventArgs());
                    }

                    _onOffState = value;
                    OnPropertyChanged("OnOffState");

                    if (_onOffState == OnOffState.ON)
                    {
                        // Turning ON starts analysis on the agent at once.
                        _agent.StartAnalyze(true, false);
                    }
                    else if (_onOffState == OnOffState.OFF)
                    {
                        // In order to clear the check point before GetStateInternal.
                        // Dispatcher will only process prior to PrepareForCheckpointEvent
                        Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(
                            () =>
                            {
                                _firstTimeClick = true;
                                SavingPercent = null;
                                MWValue = null;
                                UtilitySavingsUnits = DEFAUT_UTILITY_SAVINGS_UNITS;
                                Status = RunningStatus.None;

                                SaveAndCloseEAFiles();
                            }));
                    }
                }
            }
        }

        /// <summary>
        /// Used by the auto-run handler and by state restore to show ON without publishing a
        /// checkpoint event or calling StartAnalyze.
        /// </summary>
        public void TurnOnOnOffControlOnly()
        {
            _onOffState = OnOffState.ON;
            OnPropertyChanged("OnOffState");
        }

        private void ResetDashboard()
        {
            // Goes through the setter, so a tile that is ON queues clearing and save-and-close; a
            // tile that is already OFF is left unchanged.
            OnOffState = OnOffState.OFF;
        }

        private void SaveAndCloseEAFiles()
        {
            if (_agent != null)
            {
                _agent.SaveAndCloseEAFiles();
            }
        }

        public double? MWValue
        {
            get
            {
                return _mwValue;
            }
            set
            {
                _mwValue = value;
                OnPropertyChanged("MWValue");
            }
        }

        public double? SavingPercent
        {
            get
            {
                return _savingPercent;
            }
            set
            {
                _savingPercent = value;
                OnPropertyChanged("SavingPercent");
            }
        }

		/// <summary>
		/// Default constructor
		/// </summary>
		public DashboardItem(IUnityContainer unityContainer)
		{

			if (unityContainer == null)
			{
				// A container is required because Status, OnOffState and the click handler resolve
				// services from it.
				throw new ArgumentNullException("unityContainer");
			}

			_unityContainer = unityContainer;
			InitializeComponent();

            // Subscriptions follow the control's visual lifetime: Loaded attaches them and
            // Unloaded removes them.
            Loaded += DashboardItem_Loaded;
            Unloaded += DashboardItem_Unloaded;
		}

        void DashboardItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps repeated Loaded events from stacking duplicate
            // handlers; removing a handler that is not attached is a no-op in C#.
            UnregisterEvents();
            RegisterEvents();
        }

        void DashboardItem_Unloaded(object sender, RoutedEventArgs e)
        {
            UnregisterEvents();
        }

        private void UnregisterEvents()
        {
            if (_agent != null)
            {
                _agent.TurnOnAutoRunModeEvent -= _agent_TurnOnAutoRunModeEvent;

                _agent.StartRunningSimulationEvent -= _agent_StartRunningSimulationEvent;
                _agent.EndRunningSimulationEvent -= _agent_EndRunningSimulationEvent;

                _agent.StartLoadingAnalysisEvent -= _agent_StartLoadingAnalysisEvent;
                _agent.EndLoadingAnalysisEvent -= _agent_EndLoadingAnalysisEvent;

                _agent.StartExtractingDashboardResultsEvent -= _agent_StartExtractingDashboardResultsEvent;
                _agent.ShowDashboardResultsEvent -= _agent_ShowDashboardResultsEvent;

                _agent.AutoRunEvent -= _agent_AutoRunEvent;

                _agent.ResetDashboardEvent -= _agent_ResetDashboardEvent;

                _agent.UpdateDashboardStatusEvent -= _agent_UpdateDashboardStatusEvent;
                _agent.CheckIfBusyEvent -= _agent_CheckIfBusyEvent;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each setter calls this with its property name after storing the new value.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion



        protected override void OnSimulatorCaseClosed()
        {
            // Clears the values directly, then switches OFF. If the tile was ON, that also queues
            // the same clearing plus save-and-close on the dispatcher.
            _firstTimeClick = true;
            SavingPercent = null;
            MWValue = null;
            UtilitySavingsUnits = DEFAUT_UTILITY_SAVINGS_UNITS;
            Status = RunningStatus.None;
            OnOffState = OnOffState.OFF;

            if (_agent != null)
            {
                // Resets the agent's warning flags and its last opened tab index, so the next case
                // starts without them.
                _agent.IsUtilitiesWarning = false;
                _agent.IsExchangerWarning = false;
                _agent.LastOpenedTabIndex = -1;

            }

            base.OnSimulatorCaseClosed();
        }
        protected override void OnCommandManagerRequerySuggested()
        {
            base.OnCommandManagerRequerySuggested();
            
            // Refreshes IsInstalled from the agent on every requery.
            if(Agent != null)
                IsInstalled = Agent.IsInstalled;
        }

        /// <summary>
        /// Check if the item is ready
        /// </summary>
        protected override bool IsReady_RequerySuggested()
        {
            // Readiness comes from the agent when one is set, otherwise from the base class. For
            // example, an agent that is not ready while Status is Done gives NotReady. A ready
            // agent with incomplete input gives InputIncomplete.
            bool isReady = false;
            if (Agent != null)
            {
                isReady = Agent.IsReady;
            }
            else
            {

                isReady = base.IsReady_RequerySuggested();
            }
            if (_agent != null)
			{
				// The agent's analysis button enablement mirrors the readiness just computed.
				_agent.RefreshIsAnalysisButtonEnabled(isReady);
			}

            // The in-progress statuses are never replaced by NotReady.
            if (!isReady
                && Status != RunningStatus.LoadingAnalysis
                && Status != RunningStatus.Extracting
                && Status != RunningStatus.Stopping
                && Status != RunningStatus.RunningSimulation)
            {
                Status = RunningStatus.NotReady;
            }

            bool isInputIncomplete = false;
            if (_agent != null)
            {
                isInputIncomplete = !_agent.IsInputComplete;
            }

            // Incomplete input overrides any status, including the in-progress ones. Once input is
            // complete again, only InputIncomplete is cleared to None.
            if (isInputIncomplete)
            {
                Status = RunningStatus.InputIncomplete;
            }
            else if (Status == RunningStatus.InputIncomplete)
            {
                Status = RunningStatus.None;
            }
            return isReady;
        }

        protected override void OnClicked(object originalSource)
        {
            // A click inside the on/off button's rendered bounds, measured from the mouse position
            // relative to that button, goes to the base only and does not open the screen.
            var onOffButton = Infragistics.Windows.Utilities.GetDescendantFromType(originalSource as DependencyObject, typeof(OnOffButtonControl), true) as OnOffButtonControl;
            if (onOffButton != null)
            {
                Size size = onOffButton.RenderSize;
                Rect rect = new Rect(size);
                Point p = Mouse.GetPosition(onOffButton);

                if (rect.Contains(p))
                {
                    base.OnClicked(originalSource);
                    return;
                }
            }

            // The first click initializes the agent's settings under a wait cursor. The finally
            // block restores the cursor even if that throws, and the flag then stays true so the
            // next click retries.
            if (_firstTimeClick)
            {
                bool isOnState = OnOffState == OnOffState.ON;

                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    _agent.InitializeEASettings(isOnState);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }

                _firstTimeClick = false;
            }

            ShowOrActivateScreen(_unityContainer, ActivationFormFactory.FactoryKey);

            // Landing forms are told a result exists exactly when the switch is ON.
            _agent.UpdateLandingFormsEnabledState(new UpdateLandingFormsEnabledStateArgs { HasResult = OnOffState == OnOffState.ON });

            //publish the status to report model, if the status is DoneWithError which means the optimization analysis failed, we tell the report model to disable generation report
            EARuningStatusEventArgs eventStatus = new EARuningStatusEventArgs();
            // Republishes the same report rule as the Status setter once the screen is open, so
            // the report model matches the current status.
            eventStatus.CanGenerate = !(Status == RunningStatus.DoneWithError);
            this._unityContainer.Resolve<IEventAggregator>().GetEvent<EARuningStatusEvent>().Publish(eventStatus);

            // The warning form opens only when the clicked element is an Image and the run ended
            // DoneWithError. An exchanger warning takes precedence over a utilities warning, and
            // with neither the type stays None.
            if (originalSource is System.Windows.Controls.Image && Status == RunningStatus.DoneWithError)
            {
                WarningType warningType = WarningType.None;
                if (_agent.IsExchangerWarning)
                {
                    warningType = WarningType.Exchanger;
                }
                else if (_agent.IsUtilitiesWarning)
                {
                    warningType = WarningType.Utilities;
                }
                _agent.ShowWarningForm(warningType);
            }

            //When use it for the first time
            Landing_Configuration.FirstUse = Properties.Settings.Default.EA_FIRSTUSE;
            // First-use help is shown once: the setting is cleared and saved, so later clicks skip
            // it. Its topic depends on whether the switch is ON.
            if (Properties.Settings.Default.EA_FIRSTUSE)
            {
                if (_agent != null)
                {
                    if (OnOffState == OnOffState.ON)
                        _agent.OnShowHelpHtml((int)EAHelpTopic.FirstUse_WithResult);
                    else
                        _agent.OnShowHelpHtml((int)EAHelpTopic.FirstUse_NoResult);
                }

                Properties.Settings.Default.EA_FIRSTUSE = false;
                //To persist user settings
                Properties.Settings.Default.Save();
            }

            base.OnClicked(originalSource);
        }


        #region OnOffButton

        private void onOffButton_StateChanging(object sender, PropertyChangingRoutedEventArgs<OnOffState> e)
        {
            // Runs before the switch changes. Turning ON is cancelled, with a message, while the
            // economic evaluation agent reports busy.
            if (e.NewValue == OnOffState.ON)
            {
                IEconomicAnalysisAgent service = _unityContainer.Resolve<IEconomicAnalysisAgent>();
                if (service != null)
                {
                    if (service.IsEconomicEvaluationBusy)
                    {
                        _agent.ShowEEIsBusyMessage();
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (e.NewValue == OnOffState.OFF)
            {
                // Turning OFF shows Stopping at once, which the busy check and the readiness logic
                // treat as in progress.
                Status = RunningStatus.Stopping;
            }
        }
        #endregion OnOffButton

        protected override string SaveStateOverride()
        {
            // Numbers are written with the invariant culture and null values become empty
            // elements. For example, MWValue 1.5 with SavingPercent null gives <PUS>1.5</PUS> and
            // an empty <Percent/>.
            return new XDocument(
                        new XComment("This is the current state of Energy Analysis Dashboard"),
                        new XElement("Root",
                            new XElement("IsExpanded", IsExpanded), //Save the state of Expand.
                            new XElement("OnOff", Enum.GetName(typeof(OnOffState), OnOffState)),
                            new XElement("Status", Enum.GetName(typeof(RunningStatus), Status)),
                            new XElement("PUS", MWValue.HasValue ? MWValue.Value.ToString(CultureInfo.InvariantCulture) : string.Empty),
                            new XElement("Percent", SavingPercent.HasValue ? SavingPercent.Value.ToString(CultureInfo.InvariantCulture) : string.Empty),
                            new XElement("Units", string.IsNullOrEmpty(UtilitySavingsUnits) ? string.Empty : UtilitySavingsUnits)
                        )
                    ).ToString();
        }

        protected override void RestoreStateOverride(string state)
        {
            // An empty state goes straight to the base class and changes nothing here.
            if (string.IsNullOrEmpty(state))
            {
                base.RestoreStateOverride(state);
                return;
            }

            XDocument xmlDoc = XDocument.Parse(state);
            // Each element is optional, and a missing or unparsable one leaves the current value
            // in place.
            if (xmlDoc != null)
            {
                XElement isExpandedEle = xmlDoc.Root.Element("IsExpanded");
                bool isExpanded;
                if (isExpandedEle != null
                    && bool.TryParse(isExpandedEle.Value, out isExpanded))
                {
                    IsExpanded = isExpanded;
                }

                XElement onOffEle = xmlDoc.Root.Element("OnOff");
                OnOffState onOffState;
                if (onOffEle != null
                        && Enum.TryParse(onOffEle.Value, out onOffState))
                {
                    // Restoring ON puts the agent in reloading mode and flips the switch without a
                    // checkpoint or analysis. Restoring OFF goes through the setter, which acts
                    // only if the state differs.
                    if (onOffState == OnOffState.ON)
                    {
                        SetReloadingMode(true);
                        //Without raising the PrepareForCheckpointEvent
                        TurnOnOnOffControlOnly();
                    }
                    else
                    {
                        OnOffState = onOffState;
                    }
                }

                // Status is applied after the switch state.
                XElement statusEle = xmlDoc.Root.Element("Status");
                RunningStatus status;
                if (statusEle != null
                        && Enum.TryParse(statusEle.Value, out status))
                {
                    Status = status;
                }

                XElement pusEle = xmlDoc.Root.Element("PUS");
                if (pusEle != null && !string.IsNullOrEmpty(pusEle.Value))
                {
                    try
                    {
                        // A malformed or out-of-range number is ignored, and the previous value
                        // remains.
                        this.MWValue = Convert.ToDouble(pusEle.Value, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
                XElement pctEle = xmlDoc.Root.Element("Percent");
                if (pctEle != null && !string.IsNullOrEmpty(pctEle.Value))
                {
                    try
                    {
                        this.SavingPercent = Convert.ToDouble(pctEle.Value, CultureInfo.InvariantCulture);

                    }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
                XElement unitEle = xmlDoc.Root.Element("Units");
                // An empty Units element, which is what save writes for null or empty units,
                // leaves the current units as they are.
                if (unitEle != null && !string.IsNullOrEmpty(unitEle.Value))
                {
                    this.UtilitySavingsUnits = unitEle.Value;
                }
            }

            base.RestoreStateOverride(state);
        }

        /// <summary>
        /// Does nothing without an agent, and flag defaults to false when omitted.
        /// </summary>
        private void SetReloadingMode(bool flag = false)
        {
            if (_agent != null)
            {
                _agent.IsReloading = flag;
            }
        }

        /// <summary>
        /// Get capabilities of converting state to the latest version structure.
        /// </summary>
        protected override IEnumerable<IDashboardItemStateConverter> GetStateConverters()
        {
            // One converter, which targets state version 34.
            return new List<IDashboardItemStateConverter> 
            { 
                new StateConverterV34()
            };
        }


        private class StateConverterV34 : IDashboardItemStateConverter
        {
            #region IDashboardItemStateConverter Members

            public int TargetVersion
            {
                get { return 34; }
            }

            public string Convert(string sourceState)
            {
                return null;
            }

            #endregion IDashboardItemStateConverter Members
        }
	}
}
