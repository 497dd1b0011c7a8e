using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace XamDataChartPerformance {
  public static partial class DataLoader {
    /// <summary>
    /// The price rows of HistoricalData.xml, a resource of this program, read on first use and
    /// then shared by every caller.
    /// </summary>
    public static IList<Row> HistoricalData
    {
      get
      {
        if (data == null)
        {
          using (Stream stream = typeof(DataLoader).Assembly.GetManifestResourceStream("HistoricalData.xml"))
          {
            var records = (List<HistoricalRecord>)new XmlSerializer(typeof(List<HistoricalRecord>), new XmlRootAttribute("HistoricalData")).Deserialize(stream);
            data = records.ConvertAll(r => new Row(r.Date, r.Open, r.High, r.Low, r.Close, r.Volume));
          }
        }
        return data;
      }
    }
  }

  /// <summary>
  /// One Row element of HistoricalData.xml as XmlSerializer reads it (Row itself has no
  /// parameterless constructor).
  /// </summary>
  [XmlType("Row")]
  public class HistoricalRecord
  {
    [XmlAttribute] public string Date;
    [XmlAttribute] public double Open, High, Low, Close, Volume;
  }
}
