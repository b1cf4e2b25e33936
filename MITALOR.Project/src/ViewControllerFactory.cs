/*
 * Service factory returning a new ViewController on every CreateService call.
 */
using SellaVia.Common;

namespace MITALOR.Project
{
  public class ViewControllerFactory : IServiceFactory
  {
    public IService CreateService()
    {
      return new ViewController();
    }
  }
}
