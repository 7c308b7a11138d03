/*
 * Declares one member, OnOpen, which takes no arguments and returns nothing.
 */
namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
    public interface IEALanding
    {
        void OnOpen();
    }
}
