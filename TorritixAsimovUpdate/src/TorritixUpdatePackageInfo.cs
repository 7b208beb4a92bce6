namespace Torritix.Asimov.Update
{
    /// <summary>
    /// An update package that a scan finds for this system.
    /// </summary>
    public class TorritixUpdatePackageInfo
    {
    }
}
