/*
 * Result set of one calculation. It holds one sub-result per failure mode in tension, in shear,
 * under combined loading and for supplementary reinforcement. It also holds edge distances, an
 * image path and a list of validation messages. Each failure object has a Relevant flag, a Beta
 * and IsFailed, and IResults adds overall IsFailed, IsInputValid and BetaMax values.
 */
using System.Collections.Generic;
using SellaVia.Data;
using SellaVia.Common;
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface der Ausgangs-Position
    /// </summary>
    public interface IResults : INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        /// <summary>
        /// Maximum tensile load at the end of anchorage length of tension reinforcement failure
        /// </summary>
        double RSNedMax { get; set; }

        /// <summary>
        /// Maximum shear load at the end of anchorage length of shear reinforcement failure
        /// </summary>
        double RSVedMax { get; set; }

        string ImagePath { get; set; }

        double C11 { get; set; }
        double C12 { get; set; }
        double C21 { get; set; }
        double C22 { get; set; }
        double C3 { get; set; }

        /// <summary>
        /// The list is settable, so it can be replaced as a whole as well as edited through AddMsg
        /// and RemoveMsg.
        /// </summary>
        IList<IValidationMessage> MessageList { get; set; }

        void Clear();
        /// <summary>
        /// RemoveMsg takes the same type, ID and text as AddMsg, while RemoveAllMsg empties the
        /// messages without arguments.
        /// </summary>
        void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString);
        void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString);
        void RemoveAllMsg();

        ISteelTensionFailure VSTF { get; set; }

        IPullOutFailure VPOF { get; set; }

        IConcreteConeFailure VCCF { get; set; }

        ISplittingFailure VSPF { get; set; }

        IBlowOutFailure VBOF { get; set; }

        ISteelShearFailure VSSF { get; set; }

        IConcreteEdgeFailure VCEF { get; set; }

        IConcretePrayOutFailure VCPF { get; set; }

        ICombinedTensionShearSteelFailure VCTSSF { get; set; }

        ICombinedTensionShearOtherFailure VCTSOF { get; set; }

        IReinforcementInTensionSteelFailure VRTSF { get; set; }

        IReinforcementInTensionAnchorageFailure VRTAF { get; set; }

        IReinforcementInShearSteelFailure VRSSF { get; set; }

        IReinforcementInShearAnchorageFailure VRSAF { get; set; }



        bool IsFailed { get; }
        bool IsInputValid { get; }


        /// <summary>
        /// BetaMax is read-only, while PermittedMaxUtilisation below can be set by the caller.
        /// </summary>
        double BetaMax { get; }


        double PermittedMaxUtilisation { get; set; }


        bool Equals(IResults obj);

    }
}
