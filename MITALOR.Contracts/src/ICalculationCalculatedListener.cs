/*
 * Calculation-service listener whose callback receives the IResults object together with its
 * sender.
 */
namespace MITALOR.Contracts
{
    public interface ICalculationCalculatedListener : ICalculationServiceListener
    {
        void OnCalculated(object sender, IResults result);
    }
}
