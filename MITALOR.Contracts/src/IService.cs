/*
 * Base contract for program services: it extends SellaVia's IService with disposal and a callback
 * that receives the IApplicationService as sender.
 */
using System;
using System.ComponentModel;
using SellaVia.Common;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Hilfsschnittstelle im Zusammenhang mit IApplicationService
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IService : SellaVia.Common.IService, IDisposable
    {
        void OnApplicationServiceLoadFinished(IApplicationService sender);
    }
}
