namespace Torritix.Asimov.Update
{
    /// <summary>
    /// The result of an advanced driver restore.
    /// </summary>
    public class DriverRestoreApplyResult
    {
    }
}
