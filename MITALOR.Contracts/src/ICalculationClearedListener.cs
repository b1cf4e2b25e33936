/*
 * Calculation-service listener with a single OnCleared callback that takes plain EventArgs.
 */
using System;

namespace MITALOR.Contracts
{
    public interface ICalculationClearedListener : ICalculationServiceListener
    {
        void OnCleared(object sender, EventArgs e);
    }
}
