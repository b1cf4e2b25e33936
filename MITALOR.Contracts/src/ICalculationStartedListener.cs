/*
 * Calculation-service listener with a single OnStarted callback that takes plain EventArgs.
 */
using System;

namespace MITALOR.Contracts
{
    public interface ICalculationStartedListener : ICalculationServiceListener
    {
        void OnStarted(object sender, EventArgs e);
    }
}
