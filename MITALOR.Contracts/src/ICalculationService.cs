using SellaVia.Data;
using SellaVia.Common;
using SellaVia;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Calculation Service
    /// </summary>
    public interface ICalculationService : IAttachableService<ICalculationServiceListener>,System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Gesichert the correct calculation in each case. (CalculationService & CalculationStandard & Cracked_ FactSheet)
        /// </summary>
        bool IsSuccessful { get; }


        /// <summary>
        /// Begin of calculation
        /// </summary>
        void Start();


        /// <summary>
        /// Gesichert, if the calculation is still running.(in CalculationService)
        /// </summary>
        bool IsBusy { get; }


        /// <summary>
        /// Gesichert the clear in each case. (CalculationService & CalculationStandard & Cracked_ FactSheet)
        /// </summary>
        void Clear();


        /// <summary>
        /// Gesichert, if the calculation is aborted.
        /// </summary>
        void Cancel();


        /// <summary>
        /// Shows the results of the last calculation; call it only after Start has finished with
        /// IsSuccessful true.
        /// </summary>
        void ShowResults();


        /// <summary>
        /// The position that the calculation reads its input from.
        /// </summary>
        IPosition Position { get; }

        /// <summary>
        /// The calculation core that Start delegates to.
        /// </summary>
        ICalculationBase SelectedCalculationCore { get; }


        /// <summary>
        /// Gives listeners access to the other services of the same runtime.
        /// </summary>
        IApplicationService GetApplicationService { get; }

    }
}
