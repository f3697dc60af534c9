/*
 * Typed wrapper over a Crystal Reports .rpt embedded as a resource. ReportClass uses the
 * resource-name properties to find and load the report, and the other properties give positional
 * access to its five sections and two parameter fields.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System.ComponentModel;
namespace QLLinhKien.CrystalReport
{
	public class BaoCaoDoanhThu : ReportClass
	{
		public override string ResourceName
		{
			get
			{
				return "BaoCaoDoanhThu.rpt";
			}
			// The setters are empty, so assigning these names or flags has no effect and the
			// values stay fixed.
			set
			{
			}
		}
		public override bool NewGenerator
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		public override string FullResourceName
		{
			get
			{
				// The namespace plus file name must match the manifest name of the embedded .rpt
				// for the report to be found.
				return "QLLinhKien.CrystalReport.BaoCaoDoanhThu.rpt";
			}
			set
			{
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1
		{
			get
			{
				// Each section accessor reads ReportDefinition.Sections by index, so the .rpt
				// needs at least five sections, in this order.
				return this.ReportDefinition.Sections[0];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[3];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_txtThang
		{
			get
			{
				// Parameters are also taken by position: reordering the report's parameter fields
				// swaps what Parameter_txtThang and Parameter_txtNam return.
				return this.DataDefinition.ParameterFields[0];
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_txtNam
		{
			get
			{
				return this.DataDefinition.ParameterFields[1];
			}
		}
	}
}
