using System.Collections.Generic;
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Schnittstelle für die Eingabe-Berechnung-Ausgabe Komponente
    /// </summary>
    public interface ICalculationBase : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Indicates if the CalculationBase is busy
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Indicates if the result is successful
        /// </summary>
        bool IsSuccessful { get; }

        /// <summary>
        /// Brechen Sie die Berechnung ab
        /// </summary>
        void Cancel();

        /// <summary>
        /// Ergebnisse löschen
        /// </summary>
        void Clear();


        /// <summary>
        /// Starten Sie die Berechnung mit einer Position
        /// </summary>
        void Calculate(IPosition position);


        /// <summary>
        /// The four ref lists are outputs filled by the call; availableAnchor is only the input set
        /// of candidates to check.
        /// </summary>
        void MultiDesign(List<IGarsarixAnchor> availableAnchor, ref List<IGarsarixAnchor> suitableAnchors, ref List<IResults> resultsList, ref List<string> screwClassList, ref List<string> utilizationList);
    }
}
