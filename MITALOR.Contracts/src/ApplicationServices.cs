using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using MITALOR.Contracts;

namespace MITALOR.Services
{
    /// <summary>
    /// Service locator of the application. The default runtime is created on the first request,
    /// so the settings must be loaded before.
    /// </summary>
    public static class ApplicationServices
    {
        private static readonly object s_lock = new object();
        private static ServiceRuntime s_default;

        /// <summary>
        /// Returns null when no loaded service has the type.
        /// </summary>
        public static T getService<T>() where T : class, IService
        {
            ServiceRuntime runtime;
            lock (s_lock)
            {
                if (s_default == null)
                {
                    // Set before loading, so a service that asks for another while the runtime
                    // loads gets the services created so far instead of a second runtime.
                    s_default = ServiceRuntime.Create();
                    s_default.Load();
                }
                runtime = s_default;
            }
            return runtime.GetService<T>();
        }

        /// <summary>
        /// Disposes every service of the default runtime; the next request creates a new one.
        /// </summary>
        public static void Destroy()
        {
            lock (s_lock)
            {
                s_default?.Dispose();
                s_default = null;
            }
        }
    }

    /// <summary>
    /// One complete set of services. The services are created by their factories, named by
    /// assembly-qualified type name; a factory whose assembly is not there is skipped.
    /// </summary>
    internal sealed class ServiceRuntime : IApplicationService
    {
        private static readonly string[] s_factories =
        {
            "MITALOR.Project.ViewControllerFactory, MITALOR.Project",
            "MITALOR.Project.FactoryServiceFactory, MITALOR.Project",
            "MITALOR.Data.DataBaseServiceFactory, MITALOR.Data",
            "MITALOR.Calculation.CalculationServiceFactory, MITALOR.Calculation",
            "MITALOR.MergedReport.MergedReportServiceFactory, MITALOR.MergedReport",
            "MITALOR.Extended.PlusServiceFactory, MITALOR.Windows.Controls",
        };

        private static int s_next = -1;
        private readonly List<IService> m_services = new List<IService>();

        private ServiceRuntime(int runtime)
        {
            CurrentRuntime = runtime;
        }

        internal static ServiceRuntime Create() => new ServiceRuntime(Interlocked.Increment(ref s_next));

        /// <summary>
        /// Creates all services first; only then each one is told that loading has finished.
        /// </summary>
        internal void Load()
        {
            foreach (string name in s_factories)
            {
                Type factory = Type.GetType(name, false);
                if (factory != null)
                    m_services.Add((IService)((SellaVia.Common.IServiceFactory)Activator.CreateInstance(factory)).CreateService());
            }
            foreach (IService service in m_services.ToArray())
                service.OnApplicationServiceLoadFinished(this);
        }

        public string Name => GetType().FullName;

        public int CurrentRuntime { get; }

        public T GetService<T>() where T : class, IService => m_services.OfType<T>().FirstOrDefault();

        public R GetService<T, R>() where T : class, IService, R where R : class => GetService<T>();

        public IApplicationService CreateNewRuntime()
        {
            ServiceRuntime runtime = Create();
            runtime.Load();
            return runtime;
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        public void Dispose()
        {
            foreach (IService service in m_services)
                service.Dispose();
            m_services.Clear();
        }
    }

    /// <summary>
    /// Project data of the application; the view models import it statically.
    /// </summary>
    public static class ProjectData
    {
    }
}
