// Stand-in for the Crystal Reports WPF viewer (see README, stubs/CrystalReports): a plain control that
// holds the report it is given and shows the report file's name; it renders nothing.
using System.Windows.Controls;
using CrystalDecisions.CrystalReports.Engine;
using SAPBusinessObjects.WPF.Viewer.Constants;

namespace SAPBusinessObjects.WPF.Viewer
{
    public class CrystalReportsViewer : ContentControl
    {
        public CrystalReportsViewer()
        {
            ViewerCore = new ViewerCore(this);
        }

        public ViewerCore ViewerCore { get; }
        public SidePanelKind ToggleSidePanel { get; set; }
    }

    public class ViewerCore
    {
        private readonly CrystalReportsViewer viewer;
        private object reportSource;

        internal ViewerCore(CrystalReportsViewer viewer)
        {
            this.viewer = viewer;
        }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                viewer.Content = (value as ReportDocument)?.FileName;
            }
        }
    }
}

namespace SAPBusinessObjects.WPF.Viewer.Constants
{
    public enum SidePanelKind
    {
        None,
        GroupTree
    }
}
