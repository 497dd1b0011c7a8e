/*
 * Groups PerformanceMonitor samples by operation name and prints per-operation averages.
 * addPerformanceMonitor appends each sample to its operation's list, creating the list on first
 * use. ToString then sums each list's duration and before/after memory, divides by the sample
 * count, and writes one semicolon-separated line per operation between star rulers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HighPerformanceScenarios
{
    public class PerformanceMonitorHolder
    {
        /// <summary>
        /// Each list holds at least one monitor because a list is created only together with its
        /// first sample, so perfList.Count in ToString is never zero.
        /// </summary>
        private Dictionary<String, List<PerformanceMonitor>> dictionary = null;
        private String testName = null;

        public PerformanceMonitorHolder( String name )
        {
            testName = name;
            dictionary = new Dictionary<String, List<PerformanceMonitor>>();
        }

        public void addPerformanceMonitor( String operationName, PerformanceMonitor perfMonitor )
        {
            List<PerformanceMonitor> monitorList;

            // A null operationName makes the Dictionary throw ArgumentNullException here.
            if ( dictionary.ContainsKey( operationName ) )
            {
                monitorList = dictionary[ operationName ];
                monitorList.Add( perfMonitor );
                dictionary.Remove( operationName );
                dictionary.Add( operationName, monitorList );
            }
            else
            {
                monitorList = new List<PerformanceMonitor>();
                monitorList.Add( perfMonitor );
                dictionary.Add( operationName, monitorList );
            }
        }

        public override String ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( "******************************" );
            builder.Append( Environment.NewLine );
            foreach ( String key in dictionary.Keys )
            {
                long averageDurationMS = -1;
                long averageMemBefore = -1;
                long averageMemAfter = -1;
                long averageMemDiff = -1;
                long totalDur = 0;
                long totalMemAfter = 0;
                long totalMemBefore = 0;
                List<PerformanceMonitor> perfList = dictionary[ key ];
                foreach ( PerformanceMonitor perfMonitor in perfList )
                {
                    // Totals are long, so many large samples can be summed before overflow.
                    totalDur += perfMonitor.operationDurationMS;
                    totalMemBefore += perfMonitor.memSizeBeforeK;
                    totalMemAfter += perfMonitor.memSizeAfterK;
                }
                // Integer division truncates: durations 10 and 11 give 21 / 2 = 10.
                averageDurationMS = totalDur / perfList.Count;
                averageMemBefore = totalMemBefore / perfList.Count;
                averageMemAfter = totalMemAfter / perfList.Count;
                // This is the difference of the two averages, so it is negative when memory shrank
                // (before 150, after 100 gives -50).
                averageMemDiff = averageMemAfter - averageMemBefore;
                // Lines follow the dictionary's key enumeration order, for example "load;AVG
                // duration in ms;10;AVG memory size before;150;...".
                builder.Append( key );
                builder.Append( ";AVG duration in ms;" + averageDurationMS );
                builder.Append( ";AVG memory size before;" + averageMemBefore );
                builder.Append( ";AVG memory size after;" + averageMemAfter );
                builder.Append( ";AVG memory size diff;" + averageMemDiff );
                builder.Append( Environment.NewLine );
            }
            builder.Append( "******************************" );
            return builder.ToString();
        }
    }
}
