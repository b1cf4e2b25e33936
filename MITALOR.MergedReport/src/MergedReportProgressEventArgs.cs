/*
 * Carries the running progress value and the name of the current position.
 */
using System;

namespace MITALOR.MergedReport
{
    public class MergedReportProgressEventArgs : EventArgs
    {
        public int ProgressValue { get; set; }

        public string PosNr { get; set; }
    }
}
