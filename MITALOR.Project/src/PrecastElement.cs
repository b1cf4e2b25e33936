/*
 * Holds the input data for one precast concrete element: concrete class, cover, thickness, offset,
 * reinforcement spacings, edge distances, recess size and position, and two supplementary
 * reinforcement objects. Length values are IMeasurementProperty<Linear> instances read and written
 * in millimetres. Their setters subscribe the class to each instance's PropertyChanged, so a
 * change inside one of them is re-raised by this element. The same state can be copied from
 * another IPrecastElement, written and read through ISerializable, or turned into XML and back
 * through IDataXMLValues. Equality compares the XML strings of two elements.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using SellaVia;
using SellaVia.Measurement;
using SellaVia.Data;
using static SellaVia.XML;
using MITALOR.Contracts;

namespace MITALOR.Project
{
    /// <summary>
    /// Binary serialization uses GetObjectData and the protected constructor, both written out by
    /// hand under the same key names, rather than copying fields automatically.
    /// </summary>
    [Serializable]
    class PrecastElement : NotifyPropertyChanged, IPrecastElement, IDataXMLValues, ISerializable
    {
        #region Fields
        /// <summary>
        /// Only the parameterless and bitmask constructors keep this default; the copy and
        /// deserialization constructors overwrite it, and SetXMLValues falls back to "C20/25" when
        /// the node has no Concrete entry.
        /// </summary>
        private string concrete = "C30/37";
        /// <summary>
        /// These stay null until a constructor assigns them through their properties, which is what
        /// wires up the change forwarding; writing the mm indexer before that would throw.
        /// </summary>
        private IMeasurementProperty<Linear> cnom = null;
        private IMeasurementProperty<Linear> thickness = null;
        private IMeasurementProperty<Linear> offset = null;

        /// <summary>
        /// Plain integers that this class stores, copies and writes out without checking their
        /// range.
        /// </summary>
        private int reinforcement = 0;
        private int edgereinforcement = 0;

        private bool isCracked = true;
        private bool isSplittingReinforced = true;
        private bool isSupplementaryReinforced = false;
        private bool isSupplementaryReinforcedShear = false;

        private bool isShimsUsed = false;

        /// <summary>
        /// Used as a bit set by the PrecastElement(int) constructor: bit 1 selects C3, bit 2 C1,
        /// bit 4 C4 and bit 8 C2.
        /// </summary>
        private int edges = 0;

        private IMeasurementProperty<Linear> s1 = null; // main reinforcement x s1
        private IMeasurementProperty<Linear> s2 = null; // main reinforcement y s2
        private IMeasurementProperty<Linear> c1 = null; // top edge distance
        private IMeasurementProperty<Linear> c2 = null; // bottom edge distance
        private IMeasurementProperty<Linear> c3 = null; // thickness face distance
        private IMeasurementProperty<Linear> c4 = null; // short edge distance
        private IMeasurementProperty<Linear> gap = null; // gab of the cut
        private IMeasurementProperty<Linear> bR = null; // Width of the recess
        private IMeasurementProperty<Linear> hR = null; // Height of the recess
        private IMeasurementProperty<Linear> tR = null; // Thickness of the recess

        //Recess positions
        private IMeasurementProperty<Linear> c11 = null; // y-coordinate of recess in thickness
        private IMeasurementProperty<Linear> c12 = null; // z-coordinate of recess in thickness

        //Additional reinforcement definition
        private ISupplementaryReinforcementT supreT = null;
        private ISupplementaryReinforcementS supreS = null;
        #endregion
        #region Constructors
        /// <summary>
        /// Builds an element with default millimetre values; the result matches PrecastElement(1)
        /// in every length except TR, which is 72 here and 86 there.
        /// </summary>
        public PrecastElement()
        {
            #region Element Properties
            // Each instance goes through its property setter so that OnPropertyChanged is attached
            // before any value is written.
            Cnom = new MeasurementProperty<Linear>("Cnom");
            Thickness = new MeasurementProperty<Linear>("Thickness");
            Offset = new MeasurementProperty<Linear>("Offset");

            cnom[Linear.mm] = 30;
            thickness[Linear.mm] = 150;
            offset[Linear.mm] = 0;
            #endregion
            #region Reinforcement
            S1 = new MeasurementProperty<Linear>("S1");
            S2 = new MeasurementProperty<Linear>("S2");
            C1 = new MeasurementProperty<Linear>("C1");
            C2 = new MeasurementProperty<Linear>("C2");
            C3 = new MeasurementProperty<Linear>("C3");
            C4 = new MeasurementProperty<Linear>("C4");
            Gap = new MeasurementProperty<Linear>("Gap");
            BR = new MeasurementProperty<Linear>("BR");
            HR = new MeasurementProperty<Linear>("HR");
            TR = new MeasurementProperty<Linear>("TR");
            // Every edge distance except C3 starts at -1. Edges = 1 below means bit 1, the bit
            // that the bitmask constructor maps to C3 = 0.
            s1[Linear.mm] = -1;
            s2[Linear.mm] = -1;
            c1[Linear.mm] = -1;
            c2[Linear.mm] = -1;
            c3[Linear.mm] = 0;
            c4[Linear.mm] = -1;
            gap[Linear.mm] = 10;
            bR[Linear.mm] = 74;
            hR[Linear.mm] = 125;
            tR[Linear.mm] = 72;
            edges = 1;
            #endregion
            #region Recess values
            C11 = new MeasurementProperty<Linear>("C11");
            C12 = new MeasurementProperty<Linear>("C12");
            // C12 is written first because C11 is derived from it: 150 - 50 gives C11 = 100.
            c12[Linear.mm] = 50;
            c11[Linear.mm] = thickness[Linear.mm] - C12[Linear.mm];
            #endregion
            #region Supplementary Reinforcement

            SupReT = new SupplementaryReinforcementT();
            SupReS = new SupplementaryReinforcementS();

            #endregion
        }
        /// <summary>
        /// Sets each of C1 to C4 to 0 when its bit is present in nEdgse and to -1 otherwise, then
        /// stores nEdgse as Edges.
        /// </summary>
        public PrecastElement(int nEdgse)
        {
            #region Element Properties
            Cnom = new MeasurementProperty<Linear>("Cnom");
            Thickness = new MeasurementProperty<Linear>("Thickness");
            Offset = new MeasurementProperty<Linear>("Offset");

            cnom[Linear.mm] = 30;
            thickness[Linear.mm] = 150;
            offset[Linear.mm] = 0;
            #endregion
            #region Reinforcement
            S1 = new MeasurementProperty<Linear>("S1");
            S2 = new MeasurementProperty<Linear>("S2");
            C1 = new MeasurementProperty<Linear>("C1");
            C2 = new MeasurementProperty<Linear>("C2");
            C3 = new MeasurementProperty<Linear>("C3");
            C4 = new MeasurementProperty<Linear>("C4");
            Gap = new MeasurementProperty<Linear>("Gap");
            BR = new MeasurementProperty<Linear>("BR");
            HR = new MeasurementProperty<Linear>("HR");
            TR = new MeasurementProperty<Linear>("TR");
            s1[Linear.mm] = -1;
            s2[Linear.mm] = -1;
            // For example, nEdgse = 3 has bits 1 and 2, giving C3 = 0 and C1 = 0, with C2 and C4
            // left at -1.
            if ((nEdgse & 1) == 1) c3[Linear.mm] = 0; else c3[Linear.mm] = -1;
            if ((nEdgse & 8) == 8) c2[Linear.mm] = 0; else c2[Linear.mm] = -1;
            if ((nEdgse & 2) == 2) c1[Linear.mm] = 0; else c1[Linear.mm] = -1;
            if ((nEdgse & 4) == 4) c4[Linear.mm] = 0; else c4[Linear.mm] = -1;
            gap[Linear.mm] = 10;
            bR[Linear.mm] = 74;
            hR[Linear.mm] = 125;
            // This differs from the 72 used by the parameterless constructor and by the
            // SetXMLValues default.
            tR[Linear.mm] = 86;
            edges = nEdgse;
            #endregion
            #region Recess values
            C11 = new MeasurementProperty<Linear>("C11");
            C12 = new MeasurementProperty<Linear>("C12");
            // With bit 2 present C11 is 50; without it C11 is 150 - 50 = 100.
            c11[Linear.mm] = (nEdgse & 2) == 2 ? 50 : thickness[Linear.mm] - 50;
            // This must come after the line above because it reads C11: for nEdgse = 3 it gives
            // 150 - 50 = 100, and for nEdgse = 4 it gives 150 - 100 = 50.
            c12[Linear.mm] = thickness[Linear.mm] - C11[Linear.mm];
            #endregion
            #region Supplementary Reinforcement

            SupReT = new SupplementaryReinforcementT();
            SupReS = new SupplementaryReinforcementS();

            #endregion
        }

        /// <summary>
        /// Copies every value from orgEL into new measurement and supplementary reinforcement
        /// objects, so later edits on either element do not reach the other through shared
        /// instances. orgEL and its sub-objects must be non-null.
        /// </summary>
        public PrecastElement(IPrecastElement orgEL)
        {
            #region Element Properties
            Concrete = orgEL.Concrete;
            // New instances are created and only their millimetre values are copied; the
            // measurement objects of orgEL are not reused.
            Cnom = new MeasurementProperty<Linear>("Cnom");
            Thickness = new MeasurementProperty<Linear>("Thickness");
            Offset = new MeasurementProperty<Linear>("Offset");

            cnom[Linear.mm] = orgEL.Cnom[Linear.mm];
            thickness[Linear.mm] = orgEL.Thickness[Linear.mm];
            offset[Linear.mm] = orgEL.Offset[Linear.mm];

            Reinforcement = orgEL.Reinforcement;
            EdgeReinforcement = orgEL.EdgeReinforcement;

            IsCracked = orgEL.IsCracked;
            IsSplittingReinforced = orgEL.IsSplittingReinforced;
            IsSupplementaryReinforced = orgEL.IsSupplementaryReinforced;
            IsSupplementaryReinforcedShear = orgEL.IsSupplementaryReinforcedShear;

            IsShimsUsed = orgEL.IsShimsUsed;
            #endregion
            #region Reinforcement
            S1 = new MeasurementProperty<Linear>("S1");
            S2 = new MeasurementProperty<Linear>("S2");
            C1 = new MeasurementProperty<Linear>("C1");
            C2 = new MeasurementProperty<Linear>("C2");
            C3 = new MeasurementProperty<Linear>("C3");
            C4 = new MeasurementProperty<Linear>("C4");
            Gap = new MeasurementProperty<Linear>("Gap");
            BR = new MeasurementProperty<Linear>("BR");
            HR = new MeasurementProperty<Linear>("HR");
            TR = new MeasurementProperty<Linear>("TR");
            s1[Linear.mm] = orgEL.S1[Linear.mm];
            s2[Linear.mm] = orgEL.S2[Linear.mm];
            c1[Linear.mm] = orgEL.C1[Linear.mm];
            c2[Linear.mm] = orgEL.C2[Linear.mm];
            c3[Linear.mm] = orgEL.C3[Linear.mm];
            c4[Linear.mm] = orgEL.C4[Linear.mm];
            bR[Linear.mm] = orgEL.BR[Linear.mm];
            hR[Linear.mm] = orgEL.HR[Linear.mm];
            tR[Linear.mm] = orgEL.TR[Linear.mm];
            gap[Linear.mm] = orgEL.Gap[Linear.mm];
            // Edges is copied as stored; C1 to C4 are not derived from it here.
            Edges = orgEL.Edges;
            #endregion
            #region Recess values
            C11 = new MeasurementProperty<Linear>("C11");
            C12 = new MeasurementProperty<Linear>("C12");
            c11[Linear.mm] = orgEL.C11[Linear.mm];
            c12[Linear.mm] = orgEL.C12[Linear.mm];

            #endregion
            #region Supplementary Reinforcement

            // The supplementary objects are rebuilt one property at a time, so any state they hold
            // beyond these five properties is not copied.
            SupReT = new SupplementaryReinforcementT();
            SupReT.ReT_Bond = orgEL.SupReT.ReT_Bond;
            SupReT.ReT_Count = orgEL.SupReT.ReT_Count;
            SupReT.ReT_Ds = orgEL.SupReT.ReT_Ds;
            SupReT.ReT_Fyk = orgEL.SupReT.ReT_Fyk;
            SupReT.ReT_Shape = orgEL.SupReT.ReT_Shape;

            SupReS = new SupplementaryReinforcementS();
            SupReS.ReS_Bond = orgEL.SupReS.ReS_Bond;
            SupReS.ReS_Count = orgEL.SupReS.ReS_Count;
            SupReS.ReS_Ds = orgEL.SupReS.ReS_Ds;
            SupReS.ReS_Fyk = orgEL.SupReS.ReS_Fyk;
            SupReS.ReS_Shape = orgEL.SupReS.ReS_Shape;

            #endregion
        }
        /// <summary>
        /// Deserialization constructor. Every key read here must match a key written by
        /// GetObjectData, and a missing key makes GetValue throw.
        /// </summary>
        protected PrecastElement(SerializationInfo info, StreamingContext context)
        {
            Concrete = (string)info.GetValue("Concrete", typeof(string));
            // Values are assigned through the property setters, so the change forwarding is
            // attached to the deserialized instances too.
            Cnom = (IMeasurementProperty<Linear>)info.GetValue("Cnom", typeof(IMeasurementProperty<Linear>));
            Thickness = (IMeasurementProperty<Linear>)info.GetValue("Thickness", typeof(IMeasurementProperty<Linear>));
            Offset = (IMeasurementProperty<Linear>)info.GetValue("Offset", typeof(IMeasurementProperty<Linear>));

            Reinforcement = (int)info.GetValue("Reinforcement", typeof(int));
            EdgeReinforcement = (int)info.GetValue("EdgeReinforcement", typeof(int));

            IsCracked = (bool)info.GetValue("IsCracked", typeof(bool));
            IsSplittingReinforced = (bool)info.GetValue("IsSplittingReinforced", typeof(bool));
            IsSupplementaryReinforced = (bool)info.GetValue("IsSupplementaryReinforced", typeof(bool));
            IsSupplementaryReinforcedShear = (bool)info.GetValue("IsSupplementaryReinforcedShear", typeof(bool));

            IsShimsUsed = (bool)info.GetValue("IsShimsUsed", typeof(bool));

            S1 = (IMeasurementProperty<Linear>)info.GetValue("S1", typeof(IMeasurementProperty<Linear>));
            S2 = (IMeasurementProperty<Linear>)info.GetValue("S2", typeof(IMeasurementProperty<Linear>));
            C1 = (IMeasurementProperty<Linear>)info.GetValue("C1", typeof(IMeasurementProperty<Linear>));
            C2 = (IMeasurementProperty<Linear>)info.GetValue("C2", typeof(IMeasurementProperty<Linear>));
            C3 = (IMeasurementProperty<Linear>)info.GetValue("C3", typeof(IMeasurementProperty<Linear>));
            C4 = (IMeasurementProperty<Linear>)info.GetValue("C4", typeof(IMeasurementProperty<Linear>));

            Gap = (IMeasurementProperty<Linear>)info.GetValue("Gap", typeof(IMeasurementProperty<Linear>));
            BR = (IMeasurementProperty<Linear>)info.GetValue("BR", typeof(IMeasurementProperty<Linear>));
            HR = (IMeasurementProperty<Linear>)info.GetValue("HR", typeof(IMeasurementProperty<Linear>));
            TR = (IMeasurementProperty<Linear>)info.GetValue("TR", typeof(IMeasurementProperty<Linear>));
            Edges = (int)info.GetValue("Edges", typeof(int));

            C11 = (IMeasurementProperty<Linear>)info.GetValue("C11", typeof(IMeasurementProperty<Linear>));
            C12 = (IMeasurementProperty<Linear>)info.GetValue("C12", typeof(IMeasurementProperty<Linear>));

            SupReT = (ISupplementaryReinforcementT)info.GetValue("SupReT", typeof(ISupplementaryReinforcementT));
            SupReS = (ISupplementaryReinforcementS)info.GetValue("SupReS", typeof(ISupplementaryReinforcementS));
        }
        #endregion
        #region Properties


        /// <summary>
        /// String != compares text, so assigning an equal string counts as no change.
        /// </summary>
        public string Concrete
        {
            get => concrete;
            set => firePropertyChanged(value != Concrete, () => concrete = value);
        }
        /// <summary>
        /// The change test compares references, so a different instance holding the same value
        /// still counts as a change and is rewired.
        /// </summary>
        public IMeasurementProperty<Linear> Cnom
        {
            get => cnom;

            set => firePropertyChanged(value != cnom, () =>
            {
                // Detaches from the outgoing instance first, so that object no longer raises
                // events through this element once it has been replaced.
                INotifyPropertyChanged old = cnom as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                cnom = value;
                // Null is accepted and leaves nothing subscribed. A non-null value must implement
                // INotifyPropertyChanged, otherwise the as-cast yields null and the += fails.
                if (Cnom != null) (cnom as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }

        public IMeasurementProperty<Linear> Thickness
        {
            get => thickness;

            set => firePropertyChanged(value != thickness, () =>
            {
                INotifyPropertyChanged old = thickness as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                thickness = value;
                if (Thickness != null) (thickness as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> Offset
        {
            get => offset;

            set => firePropertyChanged(value != offset, () =>
            {
                INotifyPropertyChanged old = offset as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                offset = value;
                if (Offset != null) (offset as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }

        /// <summary>
        /// Both reinforcement values are plain integers with a value-based change check and no
        /// child object to rewire.
        /// </summary>
        public int Reinforcement
        {
            get => reinforcement;
            set => firePropertyChanged(value != reinforcement, () => reinforcement = value);
        }
        public int EdgeReinforcement
        {
            get => edgereinforcement;
            set => firePropertyChanged(value != edgereinforcement, () => edgereinforcement = value);
        }


        /// <summary>
        /// The flag setters report a change only when the new value differs from the stored one.
        /// </summary>
        public bool IsCracked
        {
            get => isCracked;
            set => firePropertyChanged(value != isCracked, () => isCracked = value);
        }
        public bool IsSplittingReinforced
        {
            get => isSplittingReinforced;
            set => firePropertyChanged(value != isSplittingReinforced, () => isSplittingReinforced = value);
        }
        public bool IsSupplementaryReinforced
        {
            get => isSupplementaryReinforced;
            set => firePropertyChanged(value != isSupplementaryReinforced, () => isSupplementaryReinforced = value);
        }
        public bool IsSupplementaryReinforcedShear
        {
            get => isSupplementaryReinforcedShear;
            set => firePropertyChanged(value != isSupplementaryReinforcedShear, () => isSupplementaryReinforcedShear = value);
        }

        public bool IsShimsUsed
        {
            get => isShimsUsed;
            set => firePropertyChanged(value != isShimsUsed, () => isShimsUsed = value);
        }

        /// <summary>
        /// Uses the same detach, assign and attach sequence as Cnom; the following length
        /// properties up to C12 repeat it.
        /// </summary>
        public IMeasurementProperty<Linear> S1
        {
            get => s1;

            set => firePropertyChanged(value != s1, () =>
            {
                INotifyPropertyChanged old = s1 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                s1 = value;
                if (S1 != null) (s1 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> S2
        {
            get => s2;

            set => firePropertyChanged(value != s2, () =>
            {
                INotifyPropertyChanged old = s2 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                s2 = value;
                if (S2 != null) (s2 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> C1
        {
            get => c1;

            set => firePropertyChanged(value != c1, () =>
            {
                INotifyPropertyChanged old = c1 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c1 = value;
                if (C1 != null) (c1 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> C2
        {
            get => c2;

            set => firePropertyChanged(value != c2, () =>
            {
                INotifyPropertyChanged old = c2 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c2 = value;
                if (C2 != null) (c2 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> C3
        {
            get => c3;

            set => firePropertyChanged(value != c3, () =>
            {
                INotifyPropertyChanged old = c3 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c3 = value;
                if (C3 != null) (c3 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> C4
        {
            get => c4;

            set => firePropertyChanged(value != c4, () =>
            {
                INotifyPropertyChanged old = c4 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c4 = value;
                if (C4 != null) (c4 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> Gap
        {
            get => gap;

            set => firePropertyChanged(value != gap, () =>
            {
                INotifyPropertyChanged old = gap as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                gap = value;
                if (Gap != null) (gap as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }

        public IMeasurementProperty<Linear> BR
        {
            get => bR;

            set => firePropertyChanged(value != bR, () =>
            {
                INotifyPropertyChanged old = bR as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                bR = value;
                if (BR != null) (bR as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> HR
        {
            get => hR;

            set => firePropertyChanged(value != hR, () =>
            {
                INotifyPropertyChanged old = hR as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                hR = value;
                if (HR != null) (hR as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> TR
        {
            get => tR;

            // Compares against the TR getter, which returns tR, so the test matches the other
            // setters.
            set => firePropertyChanged(value != TR, () =>
            {
                INotifyPropertyChanged old = tR as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                tR = value;
                if (TR != null) (tR as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }

        public IMeasurementProperty<Linear> C11
        {
            get => c11;

            set => firePropertyChanged(value != c11, () =>
            {
                INotifyPropertyChanged old = c11 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c11 = value;
                if (C11 != null) (c11 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        public IMeasurementProperty<Linear> C12
        {
            get => c12;

            set => firePropertyChanged(value != c12, () =>
            {
                INotifyPropertyChanged old = c12 as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnPropertyChanged;
                c12 = value;
                if (C12 != null) (c12 as INotifyPropertyChanged).PropertyChanged += OnPropertyChanged;
            }
            );
        }
        /// <summary>
        /// Changing Edges after construction leaves C1 to C4, C11 and C12 as they are; only the
        /// bitmask constructor derives them from it.
        /// </summary>
        public int Edges
        {
            get => edges;
            set => firePropertyChanged(value != edges, () => edges = value);
        }
        /// <summary>
        /// Uses its own handler, so events from this object are re-raised with a "SupReT." prefix
        /// and cannot be confused with the element's own property names.
        /// </summary>
        public ISupplementaryReinforcementT SupReT
        {
            get => supreT;

            set => firePropertyChanged(value != supreT, () =>
            {
                INotifyPropertyChanged old = supreT as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnSupReTChanged;
                supreT = value;
                if (SupReT != null) (supreT as INotifyPropertyChanged).PropertyChanged += OnSupReTChanged;
            });
        }
        public ISupplementaryReinforcementS SupReS
        {
            get => supreS;

            set => firePropertyChanged(value != supreS, () =>
            {
                INotifyPropertyChanged old = supreS as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= OnSupReSChanged;
                supreS = value;
                if (SupReS != null) (supreS as INotifyPropertyChanged).PropertyChanged += OnSupReSChanged;
            }
            );
        }
        #endregion

        #region ISerizable
        /// <summary>
        /// Writes the state under the keys that the protected constructor reads back; adding a
        /// property means updating both places with the same key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Records the runtime type, so the same type's deserialization constructor is used
            // when the data is read back.
            info.SetType(GetType());

            info.AddValue("Concrete", Concrete);
            // Stores the measurement objects themselves rather than their mm values, so those
            // objects must be serializable as well.
            info.AddValue("Cnom", Cnom);
            info.AddValue("Thickness", Thickness);
            info.AddValue("Offset", Offset);

            info.AddValue("Reinforcement", Reinforcement);
            info.AddValue("EdgeReinforcement", EdgeReinforcement);

            info.AddValue("IsCracked", IsCracked);
            info.AddValue("IsSplittingReinforced", IsSplittingReinforced);
            info.AddValue("IsSupplementaryReinforced", IsSupplementaryReinforced);
            info.AddValue("IsSupplementaryReinforcedShear", IsSupplementaryReinforcedShear);

            info.AddValue("IsShimsUsed", IsShimsUsed);

            info.AddValue("S1", S1);
            info.AddValue("S2", S2);
            info.AddValue("C1", C1);
            info.AddValue("C2", C2);
            info.AddValue("C3", C3);
            info.AddValue("C4", C4);

            info.AddValue("Gap", Gap);
            info.AddValue("BR", BR);
            info.AddValue("HR", HR);
            info.AddValue("TR", TR);
            info.AddValue("Edges", Edges);


            info.AddValue("C11", C11);
            info.AddValue("C12", C12);

            // The supplementary objects are stored whole and also have to be serializable.
            info.AddValue("SupReT", SupReT);
            info.AddValue("SupReS", SupReS);

        }
        #endregion

        #region IDataXmlValues
        /// <summary>
        /// Builds a flat &lt;PrecastElement&gt; string with one ValueString entry per value,
        /// followed by the XML of both supplementary objects nested inside it. Equals relies on
        /// this exact output.
        /// </summary>
        public string GetXMLValues()
        {
            var sb = new StringBuilder();

            sb.Append(@"<PrecastElement>");

            sb.Append(ValueString("Concrete", concrete));
            // "0.##" keeps at most two decimals and drops trailing zeros, so 30 is written as "30"
            // and 12.5 as "12.5". Values that differ only beyond two decimals produce the same
            // text.
            sb.Append(ValueString("Cnom", cnom[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("Thickness", thickness[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("Offset", offset[Linear.mm].ToString("0.##")));

            sb.Append(ValueString("Reinforcement", reinforcement.ToString()));
            sb.Append(ValueString("EdgeReinforcement", edgereinforcement.ToString()));

            // bool.ToString gives "True" or "False".
            sb.Append(ValueString("IsCracked", isCracked.ToString()));
            sb.Append(ValueString("IsSplittingReinforced", isSplittingReinforced.ToString()));
            sb.Append(ValueString("IsSupplementaryReinforced", isSupplementaryReinforced.ToString()));
            sb.Append(ValueString("IsSupplementaryReinforcedShear", isSupplementaryReinforcedShear.ToString()));

            sb.Append(ValueString("IsShimsUsed", isShimsUsed.ToString()));

            sb.Append(ValueString("S1", s1[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("S2", s2[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("C1", c1[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("C2", c2[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("C3", c3[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("C4", c4[Linear.mm].ToString("0.##")));
            
            sb.Append(ValueString("Gap", gap[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("BR", bR[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("HR", hR[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("TR", tR[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("Edges", edges.ToString()));


            sb.Append(ValueString("C11", c11[Linear.mm].ToString("0.##")));
            sb.Append(ValueString("C12", c12[Linear.mm].ToString("0.##")));

            // Both supplementary objects must implement IDataXMLValues; otherwise the as-cast
            // gives null and the call throws.
            sb.Append((supreT as IDataXMLValues).GetXMLValues());
            sb.Append((supreS as IDataXMLValues).GetXMLValues());

            sb.Append(@"</PrecastElement>");

            return sb.ToString();
        }
        /// <summary>
        /// Fills this element from a &lt;PrecastElement&gt; node and returns without changes for a
        /// null node or any other node name. It writes the backing fields directly, so the setters'
        /// change tests and rewiring are skipped.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            if (xmlNode.Name != "PrecastElement") return;

            // The fallbacks used for missing entries are not the constructor defaults: Concrete
            // "C20/25", Thickness 10, Reinforcement 1, C1 and C3 5, Gap 0, Edges 0.
            concrete = GetAttributes(xmlNode.SelectSingleNode("Concrete"), "value", "C20/25");
            cnom[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("Cnom"), "value", 30.0);
            // Thickness has to be read before C11, because the C11 fallback and the C12
            // calculation both use it.
            thickness[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("Thickness"), "value", 10.0);
            offset[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("Offset"), "value", 0.0);

            reinforcement = GetAttributes(xmlNode.SelectSingleNode("Reinforcement"), "value", 1);
            edgereinforcement = GetAttributes(xmlNode.SelectSingleNode("EdgeReinforcement"), "value", 0);

            isCracked = GetAttributes(xmlNode.SelectSingleNode("IsCracked"), "value", true);
            isSplittingReinforced = GetAttributes(xmlNode.SelectSingleNode("IsSplittingReinforced"), "value", true);
            isSupplementaryReinforced = GetAttributes(xmlNode.SelectSingleNode("IsSupplementaryReinforced"), "value", false);
            isSupplementaryReinforcedShear = GetAttributes(xmlNode.SelectSingleNode("IsSupplementaryReinforcedShear"), "value", false);

            isShimsUsed = GetAttributes(xmlNode.SelectSingleNode("IsShimsUsed"), "value", false);

            s1[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("S1"), "value", -1.0);
            s2[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("S2"), "value", -1.0);
            c1[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("C1"), "value", 5.0);
            c2[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("C2"), "value", -1.0);
            c3[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("C3"), "value", 5.0);
            c4[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("C4"), "value", -1.0);

            gap[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("Gap"), "value", 0.0);
            bR[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("BR"), "value", 74.0);
            hR[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("HR"), "value", 125.0);
            tR[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("TR"), "value", 72.0);
            edges = GetAttributes(xmlNode.SelectSingleNode("Edges"), "value", 0);

            // When C11 is missing it defaults to half the thickness: for Thickness 150 that is 75.
            c11[Linear.mm] = GetAttributes(xmlNode.SelectSingleNode("C11"), "value", thickness[Linear.mm] / 2);
            // C12 is always recomputed as Thickness - C11 and any stored C12 value is ignored, so
            // in the example above C12 is 75. After this, both supplementary objects read from
            // this same PrecastElement node.
            c12[Linear.mm] = Thickness[Linear.mm] - C11[Linear.mm];
            (supreT as IDataXMLValues).SetXMLValues(xmlNode);
            (supreS as IDataXMLValues).SetXMLValues(xmlNode);
        }
        #endregion

        #region Equality
        /// <summary>
        /// Two elements are equal when their GetXMLValues strings match, so values are compared as
        /// rounded to two decimals. obj must implement IDataXMLValues. This is an overload taking
        /// IPrecastElement and does not override object.Equals.
        /// </summary>
        public bool Equals(IPrecastElement obj)
        {
            return obj != null && GetXMLValues() == (obj as IDataXMLValues).GetXMLValues();
        }
        #endregion

        #region Events
        /// <summary>
        /// Re-raises a change from any subscribed measurement object under that object's own
        /// property name, with no prefix, so listeners cannot tell from the name which length
        /// changed.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }
        #endregion
        #region Events - SupplementaryReinforcement
        /// <summary>
        /// Prefixes the inner property name: an inner change named "Count" would be reported as
        /// "SupReT.Count".
        /// </summary>
        private void OnSupReTChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(nameof(SupReT) + "." + e.PropertyName, e);
        }
        private void OnSupReSChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(nameof(SupReS) + "." + e.PropertyName, e);
        }
        #endregion
    }
}
