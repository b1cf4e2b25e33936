/*
 * Supplies a new CalculationService every time CreateService is called.
 */
using SellaVia.Common;

namespace MITALOR.Calculation
{
    public class CalculationServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new CalculationService();
        }
    }
}
