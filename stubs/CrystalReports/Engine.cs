// Stand-in for Crystal Reports' engine (see README, stubs/CrystalReports): a report is a file that must
// exist, its data is the DataSet it is given, and an export writes that data row by row as text.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        private DataSet dataSource;

        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public string FileName { get; private set; }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Load report failed: " + filename, filename);
            FileName = filename;
        }

        public void SetDataSource(DataSet dataSet)
        {
            dataSource = dataSet;
        }

        /// <summary>
        /// This ExportToDisk ignores formatType and always writes tab-separated text; the real
        /// ReportDocument writes the format asked for, such as PDF.
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (DataTable table in dataSource.Tables)
                {
                    writer.WriteLine(table.TableName);
                    foreach (DataRow row in table.Rows)
                        writer.WriteLine(string.Join("\t", row.ItemArray));
                }
            }
        }
    }

    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class DataDefinition
    {
        public List<IParameterField> ParameterFields { get; } = new List<IParameterField>();
    }

    public class Section
    {
    }
}
