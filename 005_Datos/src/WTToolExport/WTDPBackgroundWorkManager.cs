/*
 * RequestDataAsync starts a new BackgroundWorker for each query, packing the provider and query
 * into a RequestArgs. DoWork calls GetDataTable on a worker thread, which runs OpenDataTable and
 * wraps the table and the query in a DataRequestResult. RunWorkerCompleted then raises
 * DataRequestCompleted with that result, or with an all-null result if the work threw. Since each
 * call is independent, several requests can run at once and report in the order they finish, each
 * result carrying its own query.
 */
using System.Data;
using System.ComponentModel;
using System;
using Datos.WTNT.Util;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace Datos.WTToolExport
{
    public class WTDPBackgroundWorkManager : IDataRequestBackgroundWorker
    {
        /// <summary>
        /// One provider is shared by every request from this manager, including ones running at the
        /// same time.
        /// </summary>
        private WTDataProvider WTDP = null; //main WT Database connection

        private static readonly Logger log = LogManager.GetLogger
            (MethodBase.GetCurrentMethod().DeclaringType);

        //result delegate event
        public event EventHandler<DataRequestEventArgs> DataRequestCompleted;

        public WTDPBackgroundWorkManager(WTDataProvider wtdp)
        {
            this.WTDP = wtdp;
        }

        public void RequestDataAsync(string query)
        {
            log.Debug("Strting async execution [{0}]", Thread.CurrentThread.ManagedThreadId);

            // A fresh worker per call, so a request never waits for an earlier one to finish.
            BackgroundWorker bwLoader = new BackgroundWorker();
            bwLoader.DoWork += new DoWorkEventHandler(bwLoader_DoWork);
            bwLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwLoader_RunWorkerCompleted);

            bwLoader.RunWorkerAsync(new RequestArgs(this.WTDP, query));
        }

        protected virtual void OnDataRequestCompleted(DataRequestEventArgs drea)
        {
            // With no subscribers the loaded table is simply dropped.
            if (DataRequestCompleted != null)
                this.DataRequestCompleted(this, drea);
        }

        /// <summary>
        /// When started from the UI thread this runs back on that thread, so handlers may touch
        /// controls. If DoWork threw, subscribers receive a result with a null table; otherwise a
        /// null table fails at res.DT.
        /// </summary>
        private void bwLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                log.Debug("bwLoader: async execution failed: {0}", e.Error.Message);
                // The query is also null here, so subscribers cannot tell which request failed.
                OnDataRequestCompleted(new DataRequestEventArgs(new DataRequestResult(null, null)));
                return;
            }

            // The as cast yields null if the result has another type.
            DataRequestResult res = e.Result as DataRequestResult;
            log.Debug("bwLoader: async execution finished, {0} records loaded, raising DataRequestCompleted event", res.DT.Rows.Count);

            OnDataRequestCompleted(new DataRequestEventArgs(res));
        }

        private void bwLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            RequestArgs reqArg = e.Argument as RequestArgs;

            // An exception from GetDataTable is caught by BackgroundWorker and reaches
            // RunWorkerCompleted as e.Error.
            e.Result = WTDPBackgroundWorkManager.GetDataTable(reqArg);
        }

        /// <summary>
        /// Public and static, so it can also be called synchronously with a RequestArgs built by
        /// the caller.
        /// </summary>
        public static DataRequestResult GetDataTable(RequestArgs arg)
        {
            log.Debug("Executing request in background [{0}]...", Thread.CurrentThread.ManagedThreadId);

            return new DataRequestResult(arg.WTDP.OpenDataTable(arg.Query), arg.Query);
        }
    }


    /// <summary>
    /// Bundles provider and query into the single object that RunWorkerAsync accepts.
    /// </summary>
    public class RequestArgs
    {
        public WTDataProvider WTDP { get; set; }
        public string Query { get; set; }

        public RequestArgs(WTDataProvider wtdp, string query)
        {
            this.WTDP = wtdp;
            this.Query = query;
        }
    }

    /// <summary>
    /// Returns the query with its table so a subscriber can match a result to the request that
    /// produced it.
    /// </summary>
    public class DataRequestResult
    {
        public DataTable DT { get; set; }
        public string Query { get; set; }

        public DataRequestResult(DataTable dt, string query)
        {
            this.DT = dt;
            this.Query = query;
        }
    }

    public class DataRequestEventArgs : EventArgs
    {
        public DataRequestResult ReqResult { get; set; }
        public DataRequestEventArgs(DataRequestResult rr)
        {
            ReqResult = rr;
        }
    }
}
