using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common.Configuration;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    /// <summary>
    /// What a configuration add-in sees of the application that hosts it.
    /// </summary>
    public interface IConfigurationHost : IAddInHost
    {
        MimsGatewayClient GatewayClient { get; }

        IAddInProduct SelectedAddInProduct { get; set; }

        bool ShowAddIns { get; set; }
    }

    /// <summary>
    /// A configuration add-in's view model, refreshed by the host when it is shown again.
    /// </summary>
    public interface IMimsConfigurationViewModel
    {
        System.Threading.Tasks.Task RefreshUI();
    }
}
