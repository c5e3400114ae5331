namespace ContactCenter.Models.TalvavanObject
{
    /// <summary>
    /// Settings of a Talvavan object query.
    /// </summary>
    public class BaseSettings
    {
    }
}
