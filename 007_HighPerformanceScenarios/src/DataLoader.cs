/*
 * Declares a static row list field for the partial DataLoader class; the field starts as null.
 */
using System.Collections.Generic;
using System.Windows;
using System.IO.Packaging;
using System.Windows.Resources;
using System.Xml.Serialization;

namespace HighPerformanceScenarios
{
    public static partial class DataLoader
    {

        static IList<Row> data = null;
    }
}
