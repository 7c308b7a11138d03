using BelneLia.ActivationDashboard.Infrastructure;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using BelneLia.Visualisation.CommonShell;
using BelneLia.ActivationDashboard.Infrastructure.Contracts;

namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
    /// <summary>
    /// The infrastructure module initializes before this one; this module resolves its item factory
    /// and screen catalog from the container.
    /// </summary>
    [Module(ModuleName = "BelneLia.ActivationDashboard.EnergyAnalysis.Module")]
    [ModuleDependency("BelneLia.ActivationDashboard.Infrastructure.Module")]
    public class Module : DashboardItemModule
    {
        #region Public Methods

        public Module(IUnityContainer container)
            : base(container)
        {
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void OnInitialized()
        {
            // OnClicked opens its screen by ActivationFormFactory.FactoryKey through this same
            // catalog.
            Container.Resolve<BelneLia.Visualisation.CommonShell.IScreenFactoryCatalog>().RegisterScreenFactory(ActivationFormFactory.Default);

            base.OnInitialized();
        }

        protected override void RegisterDashboardItem(BelneLia.ActivationDashboard.Infrastructure.Contracts.IDashboardItemFactory factory)
        {
            // The display index goes:First in the list at HIGH numbers and 
            // reducess down to the LOW -numbers at the end of the list as visible on UI
            factory.Register<DashboardItem>(100);
        }

        #endregion Protected Methods
    }

}
