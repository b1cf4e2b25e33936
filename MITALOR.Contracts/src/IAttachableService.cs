/*
 * Lets listeners of type ServiceListener be attached to or detached from a service, and each call
 * reports its outcome as a bool.
 */
using SellaVia.Common;

namespace MITALOR.Contracts
{
    public interface IAttachableService<ServiceListener> : IService where ServiceListener : IServiceListener
    {
        bool attach(ServiceListener client);
        bool detach(ServiceListener client);
    }
}
