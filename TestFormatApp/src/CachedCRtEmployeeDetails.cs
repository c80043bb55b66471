/*
 * Lets the Crystal Reports caching framework manage the employee details report through
 * ICachedReport. The framework calls CreateReport for a new CRtEmployeeDetails and reads the other
 * members as its cache policy. Every property returns a fixed value and ignores assignments: the
 * report is always cacheable, never shares database logon info, and uses the library's default
 * timeout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace TestFormatApp {
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class  CachedCRtEmployeeDetails : Component, ICachedReport
    {
    
        public CachedCRtEmployeeDetails()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public System.TimeSpan CacheTimeOut
        {
            get
            { 
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }

          virtual public CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
        TestFormatApp.CRtEmployeeDetails rpt = new TestFormatApp.CRtEmployeeDetails();
        // The new report is given this component's Site, so it sits in the same container as the
        // component.
        rpt.Site = Site;
        return rpt;
        }

         /// <summary>
         /// Returning null adds no custom part to the cache key for any request.
         /// </summary>
         virtual public string GetCustomizedCacheKey(RequestContext request)
        {
            return null;
        }

    }
}
