namespace MITALOR.Contracts
{
    /// <summary>
    /// Listener that can be attached to an IAttachableService.
    /// </summary>
    public interface IServiceListener
    {
    }
}
