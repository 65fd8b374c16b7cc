/*
 * Turns rows of a required-parts query into LogisticsPart entities, each holding a part id with
 * its site stock, availability and required count. RequiredPartsList.Load appends one entity per
 * DataTable row and returns the same list so calls can be chained.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Entity as DB-View for required Parts within a list of actual (pre)calculation items Job/Tool
    /// </summary>
    [ComVisible(false)]
    public class LogisticsPart : BookingInfoBase
    {
        public int PartId { get; set; }

        /// <summary>
        /// Required is an alias of the inherited Ordered value, so reading or setting either one
        /// changes the same number.
        /// </summary>
        public int Required { get { return Ordered; } set { Ordered = value; } }

        public override string ToString()
        {
            return string.Format("{0}({1}): Stock={2}, Available={3}, Required={4}",
                GetType().Name, PartId, Stock, Available, Required);
        }

        public LogisticsPart()
        {

        }
    }

    /// <summary>
    /// List of required LogisticsPart.
    /// </summary>
    [ComVisible(false)]
    public class RequiredPartsList : List<LogisticsPart>
    {
        public RequiredPartsList Load(DataTable dt)
        {
            foreach (var row in dt.AsEnumerable())
            {
                try
                {
                    this.Add(new LogisticsPart()
                    {
                        Available = row.FValue<short>("Available"),
                        Stock = row.FValue<short>("Stock"),
                        PartId = row.Field<int>("PartId"),
                        Required = row.FValue<int>("Required")
                    });
                }
                catch (InvalidCastException iex)
                {
                    Console.WriteLine(iex);
                    // The exception is written to the console and rethrown, so rows added before
                    // the failing row stay in the list.
                    throw;
                }
            }
            return this;
        }

    }
}
