/*
 * Section with no members beyond those inherited from MimsGatewayAPIBase.
 */
namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayCrewLocations : MimsGatewayAPIBase
    {
        internal MimsGatewayCrewLocations(MimsGatewayClient client) : base(client)
        {
        }
    }
}
