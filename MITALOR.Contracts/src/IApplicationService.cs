/*
 * Contract for the central service registry: it fetches services by type and creates further
 * runtimes, exposing the current runtime as an int.
 */
using SellaVia.Common;

namespace MITALOR.Contracts
{
    public interface IApplicationService : IApplicationServices, IService
    {

        T GetService<T>() where T : class, IService;
        /// <summary>
        /// T must implement R, so the service found for T can be handed back typed as the narrower
        /// interface R.
        /// </summary>
        R GetService<T, R>() where T : class, IService, R where R : class;

        IApplicationService CreateNewRuntime();

        int CurrentRuntime { get; }
    }
}
