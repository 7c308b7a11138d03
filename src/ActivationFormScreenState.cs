/*
 * Carries no data; ActivationForm treats it like a missing state and starts empty.
 */
using BelneLia.Visualisation.CommonShell;
using Belnelia.EnergyAnalysis.UserInterface;

namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
    public class ActivationFormScreenState : ScreenState
    {
        public ActivationFormScreenState() { }
    }
}
