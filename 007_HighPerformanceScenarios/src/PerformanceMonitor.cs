/*
 * Measures wall-clock time and managed heap size around an operation and writes them as a
 * semicolon-separated label;value string that the string constructor can parse back. Callers run
 * StartMonitor, then the operation, then StopMonitor, and then read the public fields or
 * getInfoUserFriendly.
 */
using System;
using System.Runtime;


namespace HighPerformanceScenarios
{
    public class PerformanceMonitor
    {
        private const string TIME       = "Time duration in ms";
        private const string MEM_BEFORE = "Memory before";
        private const string MEM_AFTER  = "Memory after";
        private const string MEM_DIFF   = "Memory diff";

        /// <summary>
        /// Static, so the bool constructor sets this for every instance; true makes
        /// GC.GetTotalMemory collect garbage before reading the heap size.
        /// </summary>
        static bool isToForceGC = false;

        private DateTime timeBeforeOperation;
        private DateTime timeAfterOperation;
        private TimeSpan timeDiff;

        public long operationDurationMS = 0;

        public long memSizeBefore       = 0;
        public long memSizeBeforeK      = 0;

        public long memSizeAfter        = 0;
        public long memSizeAfterK       = 0;
        long memSizeDiff                = 0;

        public PerformanceMonitor(string result)
        {
            if (result != null)
            {
                string[] data = result.Split(';');

                for (int i = 0; i < data.Length; i++)
                {
                    // TIME values are summed, so joined records give a total: times 12 and 8 yield
                    // 20.
                    if (data[i].Equals(TIME))
                        operationDurationMS += int.Parse(data[i + 1]);

                    // Only the first positive Memory before value is kept. Memory after is
                    // overwritten, so the last one wins: before values 300 then 310 and after
                    // values 450 then 470 keep 300 and 470, a diff of 170.
                    if (data[i].Equals(MEM_BEFORE))
                        if (memSizeBeforeK > 0)
                            continue;
                        else
                            memSizeBeforeK = int.Parse(data[i + 1]);

                    if (data[i].Equals(MEM_AFTER))
                        memSizeAfterK = int.Parse(data[i + 1]);
                }

                // The Memory diff label is never read; the diff is recomputed from the kept
                // values.
                memSizeDiff = memSizeAfterK - memSizeBeforeK;
            }
        }

        public PerformanceMonitor()
        {
        }

        public PerformanceMonitor(bool _isToForceGC)
        {
            isToForceGC = _isToForceGC;
        }

        // call this to start monitoring 
        public void StartMonitor()
        {
            memSizeBefore = System.GC.GetTotalMemory(isToForceGC);
            timeBeforeOperation = DateTime.Now;
        }

        // call this to stop monitoring
        public void StopMonitor()
        {
            timeAfterOperation = DateTime.Now;
            memSizeAfter = System.GC.GetTotalMemory(isToForceGC);

            timeDiff = timeAfterOperation - timeBeforeOperation;
            operationDurationMS = (long)Math.Floor(timeDiff.TotalMilliseconds);

            // Bytes become kilobytes by integer division, so 2047 bytes give 1.
            memSizeBeforeK = (long)Math.Floor((double)(memSizeBefore / 1024));
            memSizeAfterK = (long)Math.Floor((double)(memSizeAfter / 1024));
            memSizeDiff = memSizeAfterK - memSizeBeforeK;
        }

        public string getInfoUserFriendly()
        {
            // Writes the same labels the string constructor looks for, so this output can be
            // parsed back.
            string output = TIME + ";" + operationDurationMS + ";";
            output += MEM_BEFORE + ";" + memSizeBeforeK + ";";
            output += MEM_AFTER + ";" + memSizeAfterK + ";";
            output += MEM_DIFF + ";" + memSizeDiff;
            return output;
        }
    }
}
