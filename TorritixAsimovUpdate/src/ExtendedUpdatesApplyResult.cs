namespace Torritix.Asimov.Update
{
    /// <summary>
    /// The result of applying updates.
    /// </summary>
    public class ExtendedUpdatesApplyResult
    {
    }
}
