/*
 * Collects the outcome of one anchorage verification: fourteen failure-mode result objects, the
 * maximum tension and shear actions, five distance values, an image path and a list of validation
 * messages. IsFailed and BetaMax read every failure object, so all of them must be non-null
 * whenever these are queried; the default constructor creates them. The scalar setters raise
 * change notifications through the inherited firePropertyChanged only when the value actually
 * changes, while the failure-object setters and the MessageList setter just swap references.
 * GetObjectData and the protected serialization constructor form a pair that must use the same
 * keys, and Clear returns the values to their constructed state.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.Security.Permissions;

using MITALOR.Contracts;
using SellaVia.Common;
using SellaVia.Data;

namespace MITALOR.Project
{
	/// <summary>
	/// Desription of Result.
	/// </summary>
    [Serializable]
    internal class Results : NotifyPropertyChanged, IResults, IDataXMLValues, ISerializable
	{
        /// <summary>
        /// Each failure field holds the result of one verification mode; the V-prefixed properties
        /// below read and write these same fields.
        /// </summary>
        private ISteelTensionFailure STF       = null; // Steel tension failure.
        private IPullOutFailure POF            = null; // Pull-out failure.
        private IConcreteConeFailure CCF       = null; // Concrete cone failure.
        private ISplittingFailure SPF          = null; // Splitting failure.
        private ISteelShearFailure SSF         = null; // Steel shear failure.
        private IConcreteEdgeFailure CEF       = null; // Concrete edge failure
        private IConcretePrayOutFailure CPF    = null; // Concrete pry-out failure.
        private IBlowOutFailure BOF            = null; // Blow-out failure..
        private ICombinedTensionShearSteelFailure CTSSF = null; // combined tension and shear failure - steel
        private ICombinedTensionShearOtherFailure CTSOF = null; // combined tension and shear failure - other
        private IReinforcementInTensionSteelFailure RTSF = null; // steel failure of the reinforcement strand in tension.
        private IReinforcementInTensionAnchorageFailure RTAF = null; // pull-out failure of the reinforcement strands in tension.
        private IReinforcementInShearSteelFailure RSSF = null; // steel failure of the reinforcement strand in shear.
        private IReinforcementInShearAnchorageFailure RSAF = null; // pull-out failure of the reinforcement strands in shear.
        // Results Sollicitations.
        double NedMax = 0.0;
        double VedMax = 0.0;
        string imagepath = "";

        // For Elemental job.
        double c11 = -1.0;
        double c12 = -1.0;
        double c21 = -1.0;
        double c22 = -1.0;
        double c3 = -1.0;

        // Error messages.
       IList<IValidationMessage> messageList           = new List<IValidationMessage>();

        /// <summary>
        /// Default of 100.0, which Clear restores; the deserialization constructor overwrites it
        /// with the stored value.
        /// </summary>
        double permittedMaxUtilisation = 100.0;
		public Results()
		{
            // A fresh concrete instance is built for every failure mode, so a newly created object
            // never hands a null to IsFailed, BetaMax or Clear.
            this.STF = new SteelTensionFailure();
            this.POF = new PullOutFailure();
            this.CCF = new ConcreteConeFailure();
            this.SPF = new SplittingFailure();
            this.BOF = new BlowOutFailure();
            this.SSF = new SteelShearFailure();
            this.CEF = new ConcreteEdgeFailure();
            this.CPF = new ConcretePrayOutFailure();
            this.CTSSF = new CombinedTensionShearSteelFailure();
            this.CTSOF = new CombinedTensionShearOtherFailure();
            this.RTSF = new ReinforcementInTensionSteelFailure();
            this.RTAF = new ReinforcementInTensionAnchorageFailure();
            this.RSSF = new ReinforcementInShearSteelFailure();
            this.RSAF = new ReinforcementInShearAnchorageFailure();
            // imagepath already starts as an empty string, so this assignment raises no change
            // notification.
            this.ImagePath = "";
	    }

        /// <summary>
        /// Rebuilds the object from the keys written by GetObjectData. Field initializers still run
        /// before this body, so messageList starts as an empty list and stays empty, since it is
        /// never stored. Assigning through the public properties means the notifying setters can
        /// raise change events while deserializing.
        /// </summary>
        protected Results(SerializationInfo info, StreamingContext context)
        {
            this.NedMax = (double)info.GetValue("NedMax", typeof(double));
            this.VedMax = (double)info.GetValue("VedMax", typeof(double));

            // Each stored failure object is cast to its concrete class; a value of any other
            // runtime type under one of these keys makes the cast throw InvalidCastException.
            this.VSTF = (SteelTensionFailure)info.GetValue("VSTF", typeof(SteelTensionFailure));
            this.VPOF = (PullOutFailure)info.GetValue("VPOF", typeof(PullOutFailure));
            this.VCCF = (ConcreteConeFailure)info.GetValue("VCCF", typeof(ConcreteConeFailure));
            this.VSPF = (SplittingFailure)info.GetValue("VSPF", typeof(SplittingFailure));
            this.VBOF = (BlowOutFailure)info.GetValue("VBOF", typeof(BlowOutFailure));
            this.VSSF = (SteelShearFailure)info.GetValue("VSSF", typeof(SteelShearFailure));
            this.VCEF = (ConcreteEdgeFailure)info.GetValue("VCEF", typeof(ConcreteEdgeFailure));
            this.VCPF = (ConcretePrayOutFailure)info.GetValue("VCPF", typeof(ConcretePrayOutFailure));
            this.VCTSSF = (CombinedTensionShearSteelFailure)info.GetValue("VCTSSF", typeof(CombinedTensionShearSteelFailure));
            this.VCTSOF = (CombinedTensionShearOtherFailure)info.GetValue("VCTSOF", typeof(CombinedTensionShearOtherFailure));
            this.VRTSF = (ReinforcementInTensionSteelFailure)info.GetValue("VRTSF", typeof(ReinforcementInTensionSteelFailure));
            this.VRTAF = (ReinforcementInTensionAnchorageFailure)info.GetValue("VRTAF", typeof(ReinforcementInTensionAnchorageFailure));
            this.VRSSF = (ReinforcementInShearSteelFailure)info.GetValue("VRSSF", typeof(ReinforcementInShearSteelFailure));
            this.VRSAF = (ReinforcementInShearAnchorageFailure)info.GetValue("VRSAF", typeof(ReinforcementInShearAnchorageFailure));

            this.PermittedMaxUtilisation = (double)info.GetValue("PermittedMaxUtilisation", typeof(double));

            //*******This information is needed by RAM**********************
            this.ImagePath = info.GetString("ImagePath");
            // The C-values start at -1.0 from their initializers, so only a stored value other
            // than -1.0 raises a change event for that property.
            this.C11 = (double)info.GetValue("C11", typeof(double));
            this.C12 = (double)info.GetValue("C12", typeof(double));
            this.C21 = (double)info.GetValue("C21", typeof(double));
            this.C22 = (double)info.GetValue("C22", typeof(double));
            this.C3 = (double)info.GetValue("C3", typeof(double));
            //***********************************************************
        }

        #region IResults implementation.
        //********This information is needed by RAM********************
        public double RSNedMax
        {
           get { return this.NedMax; }
           set 
           { 
               // Exact double equality: any different value, however small the difference, fires
               // the event, while setting the same value again fires nothing.
               if (this.NedMax != value)
               {
                   double oldValue = this.NedMax;
                   this.NedMax = value;
                   // Listeners receive both the previous and the new value along with the property
                   // name.
                   firePropertyChanged("RSNedMax", oldValue, value);
               }
           }
       }

        public double RSVedMax
        {
            get {
                return this.VedMax;
            }
            set
            {
                if (this.VedMax != value)
                {
                    double oldValue = this.VedMax;
                    this.VedMax = value;
                    firePropertyChanged("RSVedMax", oldValue, value);
                }
            }
        }

        public string ImagePath
        {
            get { return this.imagepath; }
            // Same pattern as the numeric setters, comparing strings by value.
            set { if (value != this.imagepath) { string oldValue = this.imagepath; this.imagepath = value; firePropertyChanged("ImagePath", oldValue, value); } }
        }

        public double C11
        {
            get { return this.c11; }
            set { if (this.c11 != value) { double oldValue = this.c11; this.c11 = value; firePropertyChanged("C11", oldValue, value); } }
        }

        public double C21
        {
            get { return this.c21; }
            set { if (this.c21 != value) { double oldValue = this.c21; this.c21 = value; firePropertyChanged("C21", oldValue, value); } }
        }

        public double C12
        {
            get { return this.c12; }
            set { if (this.c12 != value) { double oldValue = this.c12; this.c12 = value; firePropertyChanged("C12", oldValue, value); } }
        }

        public double C22
        {
            get { return this.c22; }
            set { if (this.c22 != value) { double oldValue = this.c22; this.c22 = value; firePropertyChanged("C22", oldValue, value); } }
        }

        public double C3
        {
            get { return this.c3; }
            set { if (this.c3 != value) { double oldValue = this.c3; this.c3 = value; firePropertyChanged("C3", oldValue, value); } }
        }
        //**************************************************************

       public IList<IValidationMessage> MessageList
       {
           get { return this.messageList; }
           // Replacing the list raises no MessageList change event, unlike AddMsg, RemoveMsg and
           // RemoveAllMsg.
           set { this.messageList = value; }
       }
       public ISteelTensionFailure VSTF
       {
           get { return this.STF; }
           // The failure setters accept any instance, including null, and raise no change events;
           // Clear skips null entries, but IsFailed and BetaMax dereference every failure object.
           set { this.STF = value; }
       }
       public IPullOutFailure VPOF
       {
           get { return this.POF; }
           set { this.POF = value; }
       }
       public IConcreteConeFailure VCCF
       {
           get { return this.CCF; }
           set { this.CCF = value; }
       }
       public ISplittingFailure VSPF
       {
           get { return this.SPF; }
           set { this.SPF = value; }
       }
       public IBlowOutFailure VBOF
       {
           get { return this.BOF; }
           set { this.BOF = value; }
       }
       public ISteelShearFailure VSSF
       {
           get { return this.SSF; }
           set { this.SSF = value; }
       }
       public IConcreteEdgeFailure VCEF
       {
           get { return this.CEF; }
           set { this.CEF = value; }
       }
       public IConcretePrayOutFailure VCPF
       {
           get { return this.CPF; }
           set { this.CPF = value; }
       }
       public ICombinedTensionShearSteelFailure VCTSSF
       {
           get { return this.CTSSF; }
           set { this.CTSSF = value; }
       }
       public ICombinedTensionShearOtherFailure VCTSOF
       {
           get { return this.CTSOF; }
           set { this.CTSOF = value; }
       }
       public IReinforcementInTensionSteelFailure VRTSF
       {
           get { return this.RTSF; }
           set { this.RTSF = value; }
       }
       public IReinforcementInTensionAnchorageFailure VRTAF
       {
           get { return this.RTAF; }
           set { this.RTAF = value; }
       }
       public IReinforcementInShearSteelFailure VRSSF
       {
           get { return this.RSSF; }
           set { this.RSSF = value; }
       }
       public IReinforcementInShearAnchorageFailure VRSAF
       {
           get { return this.RSAF; }
           set { this.RSAF = value; }
       }
       public bool IsFailed
       {
           // The || chain stops at the first failure reporting true. In the failure classes shown
           // here IsFailed is true only when Relevant is set and an applicable Beta exceeds 1.0,
           // so a non-relevant mode never fails the whole result however high its Beta.
           get { return (this.VSTF.IsFailed || this.VPOF.IsFailed || this.VCCF.IsFailed || this.VSPF.IsFailed || this.VRTSF.IsFailed || this.VRTAF.IsFailed || this.VBOF.IsFailed || this.VSSF.IsFailed || this.VCEF.IsFailed || this.VCPF.IsFailed || this.VRSSF.IsFailed || this.VRSAF.IsFailed || this.VCTSSF.IsFailed || this.VCTSOF.IsFailed); }
       }
       public double BetaMax
       {
           get
           {
               // Starting at 0.0 keeps the result from going negative and yields 0.0 when no mode
               // is relevant.
               double betaMax = 0.0;
               betaMax = this.VSTF.Relevant ? Math.Max(betaMax, this.VSTF.Beta) : betaMax;
               betaMax = this.VPOF.Relevant ? Math.Max(betaMax, this.VPOF.Beta) : betaMax;
               betaMax = this.VCCF.Relevant ? Math.Max(betaMax, this.VCCF.Beta) : betaMax;
               betaMax = this.VSPF.Relevant ? Math.Max(betaMax, this.VSPF.Beta) : betaMax;
               betaMax = this.VRTSF.Relevant ? Math.Max(betaMax, this.VRTSF.Beta) : betaMax;
               betaMax = this.VRTAF.Relevant ? Math.Max(betaMax, this.VRTAF.Beta) : betaMax;
               // Finds the index of the largest of the four blow-out Beta entries; the strict >
               // keeps the lowest index on ties. For Beta = {0.4, 0.9, 0.9, 0.2} indexmax ends at
               // 1 and 0.9 enters the maximum if blow-out is relevant.
               int indexmax = 0;
               if (this.VBOF.Beta[1] > this.VBOF.Beta[indexmax]) indexmax = 1;
               if (this.VBOF.Beta[2] > this.VBOF.Beta[indexmax]) indexmax = 2;
               if (this.VBOF.Beta[3] > this.VBOF.Beta[indexmax]) indexmax = 3;
               betaMax = this.VBOF.Relevant ? Math.Max(betaMax, this.VBOF.Beta[indexmax]) : betaMax;
               betaMax = this.VSSF.Relevant ? Math.Max(betaMax, this.VSSF.Beta) : betaMax;
               // For concrete edge failure only the Beta entry at DecisiveCase counts, so
               // DecisiveCase must lie in 0..3 whenever VCEF is relevant; Beta_Vh is weighed
               // separately on the next line.
               betaMax = this.VCEF.Relevant ? Math.Max(betaMax, this.VCEF.Beta[this.VCEF.DecisiveCase]) : betaMax;
               betaMax = this.VCEF.Relevant ? Math.Max(betaMax, this.VCEF.Beta_Vh) : betaMax;
               betaMax = this.VCPF.Relevant ? Math.Max(betaMax, this.VCPF.Beta) : betaMax;
               betaMax = this.VRSSF.Relevant ? Math.Max(betaMax, this.VRSSF.Beta) : betaMax;
               betaMax = this.VRSAF.Relevant ? Math.Max(betaMax, this.VRSAF.Beta) : betaMax;
               betaMax = this.VCTSSF.Relevant ? Math.Max(betaMax, this.VCTSSF.Beta) : betaMax;
               betaMax = this.VCTSOF.Relevant ? Math.Max(betaMax, this.VCTSOF.Beta) : betaMax;
               // Example: a relevant steel tension Beta of 0.6, a relevant edge failure with
               // Beta_Vh 1.1 and a non-relevant pull-out Beta of 2.0 give 1.1, because the
               // non-relevant value is skipped.
               return betaMax;
           }
       }
       public double PermittedMaxUtilisation
       {
           get { return this.permittedMaxUtilisation; }
           set 
           {
               // Same exact-equality rule as the other notifying setters.
               if (this.permittedMaxUtilisation != value) 
               {
                   double oldValue = this.permittedMaxUtilisation;
                   this.permittedMaxUtilisation = value;
                   firePropertyChanged("PermittedMaxUtilisation", oldValue, value);
               }
           }
        }
       public void GetObjectData(SerializationInfo info, StreamingContext context)
       {
           // SetType with the runtime type makes the formatter construct this same class through
           // the protected constructor when deserializing.
           info.SetType(this.GetType());
           info.AddValue("NedMax", this.NedMax);
           info.AddValue("VedMax", this.VedMax);
           info.AddValue("PermittedMaxUtilisation", this.PermittedMaxUtilisation);

           //*******This information is needed by RAM********************
           info.AddValue("ImagePath", this.ImagePath);
           info.AddValue("C11", this.c11);
           info.AddValue("C12", this.c12);
           info.AddValue("C21", this.c21);
           info.AddValue("C22", this.c22);
           info.AddValue("C3", this.c3);
           //************************************************************

           info.AddValue("VSTF", this.VSTF);
           info.AddValue("VPOF", this.VPOF);
           info.AddValue("VCCF", this.VCCF);
           info.AddValue("VSPF", this.VSPF);
           info.AddValue("VBOF", this.VBOF);
           info.AddValue("VSSF", this.VSSF);
           info.AddValue("VCEF", this.VCEF);
           info.AddValue("VCPF", this.VCPF);
           info.AddValue("VCTSSF", this.VCTSSF);
           info.AddValue("VCTSOF", this.VCTSOF);
           info.AddValue("VRTSF", this.VRTSF);
           info.AddValue("VRTAF", this.VRTAF);
           info.AddValue("VRSSF", this.VRSSF);
           info.AddValue("VRSAF", this.VRSAF);
       }
       #endregion

       #region IDataXMLValues Membres
       public string GetXMLValues()
       {
           // Emits only an empty Results element; Equals compares two results through this string.
           StringBuilder ResXMLValuesString = new StringBuilder();
           ResXMLValuesString.Append("<Results>");
           ResXMLValuesString.Append("</Results>");
           return ResXMLValuesString.ToString();
       }

       public void SetXMLValues(XmlNode xmlNode)
       {
           // A null node returns at once; no value is read from the node.
           if (xmlNode == null) return;

           if (xmlNode == null) return;
           if (xmlNode.Name != "Results") { }
       }
        #endregion

        #region IError Messages implementation.
        /// <summary>
        /// Method for adding a certain Message to the List.
        /// </summary>
        /// <param name="type">Type of the message.</param>
        /// <param name="id">ID of the message.</param>
        /// <param name="messageString">Additional information about the message.</param>
       public void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
       {
           // The message is built fresh from the three arguments; Contains relies on the list's
           // equality check, so whether it counts as a duplicate depends on ValidationMessage's
           // Equals.
           ValidationMessage valMsg = new ValidationMessage(id, type, messageString);
           if (!this.MessageList.Contains(valMsg))
               this.MessageList.Add(valMsg);
           // The change event fires even when an equal message was already present and nothing was
           // added.
           firePropertyChanged("MessageList", null, this.MessageList);
       }
       /// <summary>
       /// Method that removes a certain Message from the List, only when it already exists in the list.
       /// </summary>
       /// <param name="type">Type of the message.</param>
       /// <param name="id">ID of the message.</param>
       /// <param name="messageString">Additional information about the message.</param>
       public void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
       {
           ValidationMessage valMsg = new ValidationMessage(id, type, messageString);

           // The foreach casts each entry to ValidationMessage, so any other IValidationMessage
           // implementation in the list would throw InvalidCastException.
           foreach (ValidationMessage message in this.messageList)
           {
               if (message.Equals(valMsg))
               {
                   this.messageList.Remove(message);
                   // Leaving the loop right after Remove keeps the enumerator from advancing over
                   // a changed List<T>, which would throw InvalidOperationException; it also means
                   // only the first matching entry is removed.
                   break;
               }
           }
           // Fires whether or not a matching message was found.
           firePropertyChanged("MessageList", null, this.MessageList);
       }
       /// <summary>
       /// Method that removes all Messages from the List.
       /// </summary>
       public void RemoveAllMsg()
       {
           this.messageList.Clear();
           // Listeners are told once, whether or not the list held any messages.
           firePropertyChanged("MessageList", null, this.MessageList);
       }
        /// <summary>
        /// Sets to true if input is valid, false otherwise.
        /// </summary>
        public bool IsInputValid
       {
           get
           {
               // An empty list, or one with only non-error messages, yields true; a single
               // Error-type message yields false.
               foreach (ValidationMessage message in this.MessageList)
               {
                   if (message.Type == EValidationMessageType.Error)
                       return false;
               }
               return true;
           }
       }
        #endregion

        public void Clear()
       {
           // These fields are reset directly, so no change events fire for RSNedMax, RSVedMax, the
           // C-values or PermittedMaxUtilisation; only ImagePath goes through its notifying
           // setter.
           this.NedMax = 0.0;
           this.VedMax = 0.0;
           //*******This information is needed by RAM**********************
           c11 = -1.0;
           c12 = -1.0;
           c21 = -1.0;
           c22 = -1.0;
           c3 = -1.0;
           this.ImagePath = "";
           //***********************************************************
           this.permittedMaxUtilisation = 100.0;

            // Each failure object is cleared in place rather than replaced, so references handed
            // out earlier stay valid and now show reset values; null entries left by a setter are
            // skipped.
            if (this.STF != null) this.STF.Clear();
            if (this.POF != null) this.POF.Clear();
            if (this.CCF != null) this.CCF.Clear();
            if (this.SPF != null) this.SPF.Clear();
            if (this.BOF != null) this.BOF.Clear();
            if (this.SSF != null) this.SSF.Clear();
            if (this.CEF != null) this.CEF.Clear();
            if (this.CPF != null) this.CPF.Clear();
            if (this.CTSSF != null) this.CTSSF.Clear();
            if (this.CTSOF != null) this.CTSOF.Clear();
            if (this.VRTSF != null) this.VRTSF.Clear();
            if (this.VRTAF != null) this.VRTAF.Clear();
            if (this.VRSSF != null) this.VRSSF.Clear();
            if (this.VRSAF != null) this.VRSAF.Clear();
        }

       /// <summary>
        /// Method for comparing calc144-xml-data
       /// </summary>
        /// <param name="obj">Object, that should be compared.</param>
        /// <returns>true, if object's settings (without any name) are equal, otherwise false.</returns>
        public bool Equals(IResults obj)
        {
            // obj must also implement IDataXMLValues, otherwise the cast throws
            // InvalidCastException; a null obj returns false before the cast.
            return (obj != null && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues()));
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this forwarder instead of stopping
        /// inside it.
        /// </summary>
        [DebuggerStepThrough()]
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) 
		{
			// Re-raises a received change event under its original property name and event
			// arguments.
			firePropertyChanged(e.PropertyName, e);
		}
	}
}
