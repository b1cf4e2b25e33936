/*
 * Service factory that hands the application a new FactoryService each time.
 */
using SellaVia.Common;

namespace MITALOR.Project
{
  public class FactoryServiceFactory : IServiceFactory
  {
    public IService CreateService()
    {
      return new FactoryService();
    }
  }
}
