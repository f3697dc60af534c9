/*
 * Component implementing ICachedReport so a Crystal Reports host can create and cache
 * BaoCaoDoanhThu instances. It reports itself cacheable, not sharing database logon info, and uses
 * the library's default timeout.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;
namespace QLLinhKien.CrystalReport
{
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedBaoCaoDoanhThu : Component, ICachedReport
	{
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			// The empty setter ignores assignment, so the value stays true.
			set
			{
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}
		public virtual ReportDocument CreateReport()
		{
			BaoCaoDoanhThu rpt = new BaoCaoDoanhThu();
			// Passing this component's Site puts the new report in the same container context as
			// the component.
			rpt.Site = this.Site;
			return rpt;
		}
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// A null key means no customized cache key is supplied for the request.
			string result = null;
			return result;
		}
	}
}
