// Stand-in for Crystal Reports' shared and report-source types (see README, stubs/CrystalReports).
using System;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Only two values here; the real ExportFormatType has many more.
    /// </summary>
    public enum ExportFormatType
    {
        NoFormat,
        PortableDocFormat
    }

    public class ExportOptions
    {
    }

    public interface IParameterField
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }

    public class RequestContext
    {
    }
}
