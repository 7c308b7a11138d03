/*
 * States read by the status converters: RunningSimulation through Stopping count as busy, and the
 * two TextWithWarning values show warning text.
 */
namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
    public enum RunningStatus
    {
        None,
        RunningSimulation,
        LoadingAnalysis,
        Extracting,
        Stopping,
        Done,
        DoneWithError,
        NotReady,
        InputIncomplete,
        TextWithWarning_Configuration_Changed,
        TextWithWarning_Sim_Changed
    }

}
