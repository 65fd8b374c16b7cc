/*
 * Contract for starting a query asynchronously and raising a completion event.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.WTToolExport
{
    public interface IDataRequestBackgroundWorker 
    {
        void RequestDataAsync(string query);
        event EventHandler<DataRequestEventArgs> DataRequestCompleted;
    }
}
