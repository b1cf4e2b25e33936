// Stand-in for the SellaVia framework: event arguments of SellaVia.Services.
using System;

namespace SellaVia.Services
{
    public class CalculationEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
    }
}
