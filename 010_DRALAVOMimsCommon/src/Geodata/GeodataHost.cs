namespace DRALAVO.Mims.Common.Geodata
{
    /// <summary>
    /// One ArcGIS host in the result of the REST inventory task.
    /// </summary>
    public class GeodataHost
    {
    }
}
