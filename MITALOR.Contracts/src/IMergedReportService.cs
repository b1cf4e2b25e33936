using System;
using SellaVia.Common;
using SellaVia.Measurement;

namespace MITALOR.Contracts
{
    public interface IMergedReportService : IService
    {
        event EventHandler ProgressStart;

        event EventHandler ProgressEnd;

        /// <summary>
        /// Shows the merged report, with or without a preview first.
        /// </summary>
        void Show(bool withPreview);

        /// <summary>
        /// Stops a running report started by Show; ProgressStart and ProgressEnd mark its span.
        /// </summary>
        void CancelProgress();
    }
}
