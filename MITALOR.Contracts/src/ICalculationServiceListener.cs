namespace MITALOR.Contracts
{
    /// <summary>
    /// Listener of the calculation service; attach and detach dispatch on the listener
    /// interfaces that derive from it.
    /// </summary>
    public interface ICalculationServiceListener : IServiceListener
    {
    }
}
