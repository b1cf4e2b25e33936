/*
 * Calculation-service listener whose callback receives the standard ProgressChangedEventArgs,
 * which carry a percentage and user state.
 */
namespace MITALOR.Contracts
{
    public interface ICalculationProgressChangedListener : ICalculationServiceListener
    {
        void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e);
    }
}
