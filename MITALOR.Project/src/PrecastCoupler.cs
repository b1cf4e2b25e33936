/*
 * Holds one precast coupler anchor: its dimensions, its resistance and safety factors, and the
 * thread, screw strength class and material strings. The numbers come from a fixed table keyed by
 * anchor type, and the parameterless constructor loads the same numbers as the T3_100 row.
 * Editable values go through setters that ignore changes within a small tolerance and otherwise
 * raise a change notification carrying the old and new value. Binary serialization writes and
 * reads every value under named keys. The XML pair round-trips only the anchor type, thread, screw
 * strength class and material, and equality compares that XML text.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Xml;

using SellaVia.Data;
using MITALOR.Contracts;

namespace MITALOR.Project
{
    /// <summary>
    /// Because the class implements ISerializable, the runtime serializes it through GetObjectData
    /// and the protected constructor rather than by copying fields, so any new value must be added
    /// to both under the same key.
    /// </summary>
    [Serializable]
    internal class PrecastCoupler : NotifyPropertyChanged, IPrecastCoupler, IDataXMLValues, ISerializable
    {
        /// <summary>
        /// Used by the double setters to decide whether a change counts. Example: Hef at 83 set to
        /// 83.0005 differs by 0.0005, which is within 0.001, so hef stays 83 and no event fires;
        /// 83.002 is stored and raises a notification.
        /// </summary>
        private double TOLERANCE = 0.001;

        /// <summary>
        /// The initial value T3_100 matches the type whose numbers the parameterless constructor
        /// loads, and it is the fallback SetXMLValues uses when the element is absent.
        /// </summary>
        private EAnchorType anchorType = EAnchorType.T3_100;

        /// <summary>
        /// Neither table constructor assigns material or screwstrengthclass, so these initial
        /// strings stay until a setter or SetXMLValues changes them; the XML fallbacks use the same
        /// strings.
        /// </summary>
        private string material = "S235JR";

        private string screwstrengthclass = "4.6";

        /// <summary>
        /// The typed constructor overwrites this per row, while the parameterless constructor
        /// relies on this initial value.
        /// </summary>
        private string thread = "M16";

        private double c1min;

        private double c2min;

        private double s1min;

        private double s2min;

        private double hmin;

        private double hrmax;

        private double hef;

        private double sef;

        private double hnom;

        private double df;

        /// <summary>
        /// Has no setter, so it is assigned only in the constructors and is read through T2Fix.
        /// </summary>
        private double t2fix;

        /// <summary>
        /// This is a public field, so writing it directly bypasses the tolerance check and the
        /// change notification that the Dnom property applies. The same holds for lf.
        /// </summary>
        public double dnom;

        public double lf;

        #region Factors
        /// <summary>
        /// These initial values hold for the two table constructors. The serialization constructor
        /// replaces them with the stored values, which is possible because get-only auto-properties
        /// may be assigned inside a constructor.
        /// </summary>
        public double gammaN_Mc { get; } = 1.5;               // Concreate N

        public double gammaN_Ms { get; } = 1.84;              // Steel N

        public double gammaN_Msp { get; } = 1.5;              // Bond N

        public double gammaV_Mc { get; } = 1.5;               // Concrete V

        public double gammaV_Ms { get; } = 1.53;              // Shear V
        #endregion

        #region Properties General
        /// <summary>
        /// This and the other get-only values below can be assigned only in constructors, so after
        /// construction an instance's table figures change only by building a new object or
        /// deserializing one.
        /// </summary>
        public double bR { get; }                             // Recessed Dimensions  // each anchor type

        public double tR { get; }

        public double NRks { get; }                           // Design tension resistance wihtout anchor plate

        public double k1_cr { get; }                         // Factor for pull out failure

        public double k1_ucr { get; }                         // Factor for pull out failure

        public double Ccr_N { get; }                          // Factor for concrete failure

        public double Scr_N { get; }                          // Factor for concrete failure

        public double NRkp_cr { get; }                        // Factor for pull out failure

        public double NRkp_ucr { get; }                       // Factor for pull out failure

        public double Ccr_Sp { get; }                         // Factor for bond failure

        public double Scr_Sp { get; }                         // Factor for bond failure

        public double k5_cr { get; }

        public double k5_ucr { get; }

        public double Ah { get; }                             // Factor for concrete edge failure

        public double k7 { get; }                             // Factor for concrete edge failure

        public double VRks0 { get; }                          // Factor for steel failure

        public double k8 { get; }

        public double k9_cr { get; }

        public double k9_ucr { get; }
        #endregion


        #region Constructors
        /// <summary>
        /// Loads exactly the numbers of the default branch of the typed constructor, which is the
        /// T3_100 row. The thread, anchor type, material and screw class come from the field
        /// initializers. If that table row changes, these numbers must be changed with it for the
        /// two constructors to stay equal.
        /// </summary>
        public PrecastCoupler()
        {
            c1min = 50;
            c2min = 225;
            s1min = 250;
            s2min = 450;
            hmin = 100;
            hrmax = 125;

            bR = 74;
            tR = 72;

            hef = 83;
            sef = 200;
            hnom = 100;

            df = 17;
            t2fix = 22;

            NRks = 40.4;
            k1_cr = 7.13;
            k1_ucr = 9.99;
            Ccr_N = 125;
            Scr_N = 250;

            NRkp_cr = 48.6;
            NRkp_ucr = 68.04;
            Ccr_Sp = 125;
            Scr_Sp = 250;

            k5_cr = 6.71;
            k5_ucr = 9.37;

            Ah = 400;
            k7 = 1;

            VRks0 = 40.9;
            k8 = 1;

            dnom = 60;
            lf = 83;
            k9_cr = 1.34;
            k9_ucr = 1.87;
        }

        /// <summary>
        /// Fills every dimension and factor from a fixed table for the chosen type. The anchorType
        /// field is set to the type passed in.
        /// </summary>
        public PrecastCoupler(EAnchorType type)
        {
            anchorType = type;
            // Rows are grouped by case labels, so several anchor types share one set of numbers.
            // Any enum value without its own label falls to the default branch.
            switch (type)
            {
                // MITALOR 2
                case EAnchorType.T2_150:
                case EAnchorType.L2_150:
                case EAnchorType.U2_150:
                    c1min = 75;
                    c2min = 321;
                    s1min = 360;
                    s2min = 642;
                    hmin = 150;
                    hrmax = 175;

                    bR = 120;
                    tR = 130;

                    hef = 120;
                    sef = 282;
                    hnom = 139;

                    df = 21;
                
                    // Sets the one number that differs inside this group. U2_150 gets 12 from the
                    // ternary. L2_150 gets 18. T2_150 first gets 18, then is overwritten with 23
                    // on the next line.
                    t2fix = (type == EAnchorType.U2_150) ? 12 : 18;
                    if (type == EAnchorType.T2_150) t2fix = 23;

                    NRks = 76.3;
                    k1_cr = 7.13;
                    k1_ucr = 9.99;
                    Ccr_N = 180;
                    Scr_N = 360;

                    NRkp_cr = 48.6;
                    NRkp_ucr = 68.04;
                    Ccr_Sp = 180;
                    Scr_Sp = 360;

                    k5_cr = 6.71;
                    k5_ucr = 9.37;

                    Ah = 600;
                    k7 = 1;

                    VRks0 = 62.1;
                    k8 = 1;

                    dnom = 60;
                    lf = 120;
                    k9_cr = 1.34;
                    k9_ucr = 1.87;

                    thread = "M20";
                    break;

                // This row matches the default row except for t2fix (14 instead of 22) and VRks0
                // (43.2 instead of 40.9).
                case EAnchorType.L2_100:
                case EAnchorType.T2_100:
                    c1min = 50;
                    c2min = 225;
                    s1min = 250;
                    s2min = 450;
                    hmin = 100;
                    hrmax = 125;

                    bR = 74;
                    tR = 72;

                    hef = 83;
                    sef = 200;
                    hnom = 100;

                    df = 17;
                    t2fix = 14;

                    NRks = 40.4;
                    k1_cr = 7.13;
                    k1_ucr = 9.99;
                    Ccr_N = 125;
                    Scr_N = 250;

                    NRkp_cr = 48.6;
                    NRkp_ucr = 68.04;
                    Ccr_Sp = 125;
                    Scr_Sp = 250;

                    k5_cr = 6.71;
                    k5_ucr = 9.37;

                    Ah = 400;
                    k7 = 1;

                    VRks0 = 43.2;
                    k8 = 1;

                    dnom = 60;
                    lf = 83;
                    k9_cr = 1.34;
                    k9_ucr = 1.87;

                    thread = "M16";
                    break;

                // MITALOR 3
                case EAnchorType.L3_100:
                case EAnchorType.T3_100:
                // The default branch also covers T3_100_A4, L3_100_A4 and any other value.
                // anchorType still keeps the value passed in, so Name reports the A4 variant while
                // the numbers are those of this row.
                default:
                    c1min = 50;
                    c2min = 225;
                    s1min = 250;
                    s2min = 450;
                    hmin = 100;
                    hrmax = 125;

                    bR = 74;
                    tR = 72;

                    hef = 83;
                    sef = 200;
                    hnom = 100;

                    df = 17;
                    t2fix = 22;

                    NRks = 40.4;
                    k1_cr = 7.13;
                    k1_ucr = 9.99;
                    Ccr_N = 125;
                    Scr_N = 250;

                    NRkp_cr = 48.6;
                    NRkp_ucr = 68.04;
                    Ccr_Sp = 125;
                    Scr_Sp = 250;

                    k5_cr = 6.71;
                    k5_ucr = 9.37;

                    Ah = 400;
                    k7 = 1;

                    VRks0 = 40.9;
                    k8 = 1;

                    dnom = 60;
                    lf = 83;
                    k9_cr = 1.34;
                    k9_ucr = 1.87;

                    thread = "M16";
                    break;
            }
        }

        /// <summary>
        /// Rebuilds an instance from the keys written by GetObjectData. info.GetValue throws a
        /// SerializationException when a key is missing, so every key read here must exist in the
        /// stored data, and renaming a key breaks previously saved data.
        /// </summary>
        protected PrecastCoupler(SerializationInfo info, StreamingContext context)
        {
            // These go through the property setters, which compare against the field initializer
            // values and may raise notifications during construction. For example, dnom starts at
            // 0 here, so a stored 60 fires a Dnom change. A stored AnchorType of T3_100 equals the
            // initial value, so that setter returns early.
            AnchorType = (EAnchorType)info.GetValue("AnchorType", typeof(EAnchorType));
            Thread = (string)info.GetValue("Thread", typeof(string));
            ScrewStrengthClass = (string)info.GetValue("ScrewStrengthClass", typeof(string));

            Dnom = (double)info.GetValue("Dnom", typeof(double));
            Lf = (double)info.GetValue("Lf", typeof(double));
            Hef = (double)info.GetValue("Hef", typeof(double));
            Sef = (double)info.GetValue("Sef", typeof(double));
            Hnom = (double)info.GetValue("Hnom", typeof(double));

            S1min = (double)info.GetValue("S1min", typeof(double));
            C1min = (double)info.GetValue("C1min", typeof(double));
            S2min = (double)info.GetValue("S2min", typeof(double));
            C2min = (double)info.GetValue("C2min", typeof(double));
            Df = (double)info.GetValue("Df", typeof(double));
            Hmin = (double)info.GetValue("Hmin", typeof(double));
            HRmax = (double)info.GetValue("HRmax", typeof(double));
            Material = (string)info.GetValue("Material", typeof(string));

            // bR, tR and the factors below have no setters, so they are assigned directly. The
            // value stored under the key T2Fix lands in the field t2fix.
            bR = (double)info.GetValue("bR", typeof(double));
            tR = (double)info.GetValue("tR", typeof(double));
            t2fix = (double)info.GetValue("T2Fix", typeof(double));

            // Tension Design Value
            NRks = (double)info.GetValue("NRks", typeof(double));           // Design tension resistance wihtout anchor plate

            k1_cr = (double)info.GetValue("k1_cr", typeof(double));           // Factor for pull out failure
            k1_ucr = (double)info.GetValue("k1_ucr", typeof(double));           // Factor for pull out failure
            Ccr_N = (double)info.GetValue("Ccr_N", typeof(double));           // Factor for concrete failure
            Scr_N = (double)info.GetValue("Scr_N", typeof(double));           // Factor for concrete failure

            // Number of Ncr for failure of bond
            NRkp_cr = (double)info.GetValue("NRkp_cr", typeof(double));           // Factor for pull out failure
            NRkp_ucr = (double)info.GetValue("NRkp_ucr", typeof(double));           // Factor for pull out failure
            Ccr_Sp = (double)info.GetValue("Ccr_Sp", typeof(double));           // Factor for bond failure
            Scr_Sp = (double)info.GetValue("Scr_Sp", typeof(double));           // Factor for bond failure

            k5_cr = (double)info.GetValue("k5_cr", typeof(double));
            k5_ucr = (double)info.GetValue("k5_ucr", typeof(double));

            // Shear Design Value
            Ah = (double)info.GetValue("Ah", typeof(double));           // Factor for concrete edge failure
            k7 = (double)info.GetValue("k7", typeof(double));           // Factor for concrete edge failure

            VRks0 = (double)info.GetValue("VRks0", typeof(double));           // Factor for steel failure
            k8 = (double)info.GetValue("k8", typeof(double));

            k9_cr = (double)info.GetValue("k9_cr", typeof(double));
            k9_ucr = (double)info.GetValue("k9_ucr", typeof(double));

            // Overwrites the safety factor initializers with the stored values, so a saved object
            // keeps its own factors even if the initializers change later.
            gammaN_Ms = (double)info.GetValue("gammaN_Ms", typeof(double));              // Steel N
            gammaN_Msp = (double)info.GetValue("gammaN_Msp", typeof(double));              // Bond N
            gammaN_Mc = (double)info.GetValue("gammaN_Mc", typeof(double));              // Concreate N

            gammaV_Ms = (double)info.GetValue("gammaV_Ms", typeof(double));              // Shear V
            gammaV_Mc = (double)info.GetValue("gammaV_Mc", typeof(double));              // Concrete V
        }
        #endregion

        #region Interface
        /// <summary>
        /// The setter only stores the new type and notifies listeners. It does not reload the
        /// table, so the dimensions and factors keep the values of the type used at construction,
        /// while Name follows the new value.
        /// </summary>
        public EAnchorType AnchorType
        {
            get { return anchorType; }
            set
            {
                // Equal values return before any state change, so assigning the current type
                // raises no event.
                if (value == AnchorType) return;
                EAnchorType oldval, newval;
                oldval = AnchorType;
                newval = value;
                anchorType = newval;
                
                this.firePropertyChanged("AnchorType", oldval, newval);
            }
        }

        public string Thread
        {
            get { return thread; }
            set
            {
                // The static string.Equals is ordinal and accepts null on either side, so setting
                // null when the current value is already null raises no event.
                if (string.Equals(Thread, value)) return;
                string oldval, newval;
                oldval = Thread;
                newval = value;
                thread = newval;
                
                this.firePropertyChanged("Thread", oldval, newval);
            }
        }

        /// <summary>
        /// Reads and writes the public field dnom. Only changes larger than TOLERANCE are stored
        /// and reported.
        /// </summary>
        public double Dnom
        {
            get { return dnom; }
            set
            {
                // The absolute difference is compared, so steps in either direction are treated
                // alike. A value within 0.001 of the current one is dropped entirely, not stored
                // silently.
                if (Math.Abs(value - dnom) <= TOLERANCE) return;
                double oldval, newval;
                oldval = dnom;
                newval = value;
                dnom = newval;
                
                this.firePropertyChanged("Dnom", oldval, newval);
            }
        }

        public double Lf
        {
            get { return lf; }
            set
            {
                if (Math.Abs(value - lf) <= TOLERANCE) return;
                double oldval, newval;
                oldval = lf;
                newval = value;
                lf = newval;
                
                this.firePropertyChanged("Lf", oldval, newval);
            }
        }

        /// <summary>
        /// Hef, Sef, Hnom and the minimum spacing, edge and height properties below follow the same
        /// tolerance-then-notify pattern, each on its own field.
        /// </summary>
        public double Hef
        {
            get { return hef; }
            set
            {
                if (Math.Abs(value - hef) <= TOLERANCE) return;
                double oldval, newval;
                oldval = hef;
                newval = value;
                hef = newval;
                
                this.firePropertyChanged("Hef", oldval, newval);
            }
        }

        public double Sef
        {
            get { return sef; }
            set
            {
                if (Math.Abs(value - sef) <= TOLERANCE) return;
                double oldval, newval;
                oldval = sef;
                newval = value;
                sef = newval;
                
                this.firePropertyChanged("Sef", oldval, newval);
            }
        }

        public double Hnom
        {
            get { return hnom; }
            set
            {
                if (Math.Abs(value - hnom) <= TOLERANCE) return;
                double oldval, newval;
                oldval = hnom;
                newval = value;
                hnom = newval;
                
                this.firePropertyChanged("Hnom", oldval, newval);
            }
        }

        /// <summary>
        /// These properties are not read anywhere in this class's calculations; they only store,
        /// notify and serialize their values.
        /// </summary>
        public double C1min
        {
            get { return c1min; }
            set
            {
                if (Math.Abs(value - c1min) <= TOLERANCE) return;
                double oldval, newval;
                oldval = c1min;
                newval = value;
                c1min = newval;
                
                this.firePropertyChanged("C1min", oldval, newval);
            }
        }

        public double S1min
        {
            get { return s1min; }
            set
            {
                if (Math.Abs(value - s1min) <= TOLERANCE) return;
                double oldval, newval;
                oldval = s1min;
                newval = value;
                s1min = newval;
                
                this.firePropertyChanged("S1min", oldval, newval);
            }
        }

        public double C2min
        {
            get { return c2min; }
            set
            {
                if (Math.Abs(value - c2min) <= TOLERANCE) return;
                double oldval, newval;
                oldval = c2min;
                newval = value;
                c2min = newval;
                
                this.firePropertyChanged("C2min", oldval, newval);
            }
        }

        public double S2min
        {
            get { return s2min; }
            set
            {
                if (Math.Abs(value - s2min) <= TOLERANCE) return;
                double oldval, newval;
                oldval = s2min;
                newval = value;
                s2min = newval;
                
                this.firePropertyChanged("S2min", oldval, newval);
            }
        }

        public double Df
        {
            get { return df; }
            set
            {
                if (Math.Abs(value - df) <= TOLERANCE) return;
                double oldval, newval;
                oldval = df;
                newval = value;
                df = newval;
                
                this.firePropertyChanged("Df", oldval, newval);
            }
        }

        public double Hmin
        {
            get { return hmin; }
            set
            {
                if (Math.Abs(value - hmin) <= TOLERANCE) return;
                double oldval, newval;
                oldval = hmin;
                newval = value;
                hmin = newval;
                
                this.firePropertyChanged("Hmin", oldval, newval);
            }
        }

        public double HRmax
        {
            get { return hrmax; }
            set
            {
                if (Math.Abs(value - hrmax) <= TOLERANCE) return;
                double oldval, newval;
                oldval = hrmax;
                newval = value;
                hrmax = newval;
                
                this.firePropertyChanged("HRmax", oldval, newval);
            }
        }

        /// <summary>
        /// Builds the display label from the anchor type alone. It does not depend on the thread,
        /// material or any dimension.
        /// </summary>
        public string Name 
        {
            get
            {
                string str = "";

                // Each listed type has its own label, including the A4 variants that share the
                // default numeric row.
                switch (anchorType)
                {
                    case EAnchorType.T3_100:
                        str += "MITALOR3-100-T-HDG";
                        break;
                    case EAnchorType.L3_100:
                        str += "MITALOR3-100-L-HDG";
                        break;
                    case EAnchorType.T3_100_A4:
                        str += "MITALOR3-100-T-A4";
                        break;
                    case EAnchorType.L3_100_A4:
                        str += "MITALOR3-100-L-A4";
                        break;
                    case EAnchorType.T2_100:
                        str += "MITALOR2 T-100";
                        break;
                    case EAnchorType.L2_100:
                        str += "MITALOR2 L-100";
                        break;
                    case EAnchorType.T2_150:
                        str += "MITALOR2 T-150";
                        break;
                    case EAnchorType.L2_150:
                        str += "MITALOR2 L-150";
                        break;
                    case EAnchorType.U2_150:
                        str += "MITALOR2 U-150";
                        break;
                    // An enum value with no label yields an empty string instead of throwing.
                    default:
                        return "";
                }
                
                return str;
            }
        }

        /// <summary>
        /// Setting the material does not change any factor; it only stores the string and notifies
        /// listeners when the value differs ordinally.
        /// </summary>
        public string Material 
        {
            get
            {
                return material;
            }
            set
            {
                if (string.Equals(Material, value)) return;
                string oldval, newval;
                oldval = Material;
                newval = value;
                material = newval;
                
                this.firePropertyChanged("Material", oldval, newval);
            }
        }

        /// <summary>
        /// Same pattern as Material. The value is also written to both XML and binary data, so it
        /// takes part in equality.
        /// </summary>
        public string ScrewStrengthClass
        {
            get
            {
                return screwstrengthclass;
            }
            set
            {
                if (string.Equals(ScrewStrengthClass, value)) return;
                string oldval, newval;
                oldval = ScrewStrengthClass;
                newval = value;
                screwstrengthclass = newval;
                
                this.firePropertyChanged("ScrewStrengthClass", oldval, newval);
            }
        }

        /// <summary>
        /// Read-only access to the fixing value set by the constructor row, for example 23 for
        /// T2_150 or 14 for T2_100.
        /// </summary>
        public double T2Fix
        {
            get { return t2fix; }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Writes every value, including the get-only factors and safety factors, so
        /// deserialization restores the exact numbers rather than a fresh table row.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Records the runtime type, so a derived class is rebuilt as itself and must then
            // supply its own serialization constructor.
            info.SetType(this.GetType());

            // The enum is stored boxed and cast back in the serialization constructor; the key
            // strings here must match those read there exactly.
            info.AddValue("AnchorType", AnchorType);
            info.AddValue("Thread", Thread);
            info.AddValue("ScrewStrengthClass", ScrewStrengthClass);

            info.AddValue("Dnom", Dnom);
            info.AddValue("Lf", Lf);
            info.AddValue("Hef", Hef);
            info.AddValue("Sef", Sef);
            info.AddValue("Hnom", Hnom);

            info.AddValue("S1min", S1min);
            info.AddValue("C1min", C1min);
            info.AddValue("S2min", S2min);
            info.AddValue("C2min", C2min);
            info.AddValue("Df", Df);
            info.AddValue("Hmin", Hmin);
            info.AddValue("HRmax", HRmax);
            info.AddValue("Material", Material);

            info.AddValue("bR", bR);
            info.AddValue("tR", tR);
            // Stored through the T2Fix getter and read back directly into the field t2fix.
            info.AddValue("T2Fix", T2Fix);

            // Tension Design Value
            info.AddValue("NRks", NRks);           // Design tension resistance wihtout anchor plate

            info.AddValue("k1_cr", k1_cr);           // Factor for pull out failure
            info.AddValue("k1_ucr", k1_ucr);           // Factor for pull out failure
            info.AddValue("Ccr_N", Ccr_N);           // Factor for concrete failure
            info.AddValue("Scr_N", Scr_N);           // Factor for concrete failure

            // Number of Ncr for failure of bond
            info.AddValue("NRkp_cr", NRkp_cr);           // Factor for pull out failure
            info.AddValue("NRkp_ucr", NRkp_ucr);           // Factor for pull out failure
            info.AddValue("Ccr_Sp", Ccr_Sp);           // Factor for bond failure
            info.AddValue("Scr_Sp", Scr_Sp);           // Factor for bond failure

            info.AddValue("k5_cr", k5_cr);
            info.AddValue("k5_ucr", k5_ucr);

            // Shear Design Value
            info.AddValue("Ah", Ah);           // Factor for concrete edge failure
            info.AddValue("k7", k7);           // Factor for concrete edge failure

            info.AddValue("VRks0", VRks0);           // Factor for steel failure
            info.AddValue("k8", k8);

            info.AddValue("k9_cr", k9_cr);
            info.AddValue("k9_ucr", k9_ucr);

            info.AddValue("gammaN_Ms", gammaN_Ms);              // Steel N
            info.AddValue("gammaN_Msp", gammaN_Msp);              // Bond N
            info.AddValue("gammaN_Mc", gammaN_Mc);              // Concreate N

            info.AddValue("gammaV_Ms", gammaV_Ms);              // Shear V
            info.AddValue("gammaV_Mc", gammaV_Mc);              // Concrete V
        }
        #endregion

        #region IDataXMLValues
        /// <summary>
        /// Emits only the anchor type, thread, screw strength class and material inside a
        /// PrecastCoupler element. Dimensions and factors are not part of this text, and Equals
        /// depends on it.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("<PrecastCoupler>");

            // Uses the enum's declared name, which ParseEnum in SetXMLValues reads back by the
            // attribute name "value".
            strBuilder.Append(SellaVia.XML.ValueString("AnchorType", anchorType.DeclaredName()));
            strBuilder.Append(SellaVia.XML.ValueString("Thread", thread));
            strBuilder.Append(SellaVia.XML.ValueString("ScrewStrengthClass", screwstrengthclass));
            strBuilder.Append(SellaVia.XML.ValueString("Material", material));

            strBuilder.Append("</PrecastCoupler>");

            return strBuilder.ToString();
        }

        /// <summary>
        /// Restores the four values written by GetXMLValues. Fields are assigned directly, so no
        /// change notifications fire, and the table dimensions and factors stay as they were.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node or an element with another name leaves every value unchanged.
            if (xmlNode == null) return;
            if (xmlNode.Name != "PrecastCoupler") return;

            // Each missing child element falls back to the same value the field initializer uses,
            // so an empty PrecastCoupler element resets these four values to their initial state.
            anchorType = SellaVia.XML.ParseEnum<EAnchorType>(xmlNode.SelectSingleNode("AnchorType"), "value", EAnchorType.T3_100);
            thread = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("Thread"), "value", "M16");
            screwstrengthclass = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("ScrewStrengthClass"), "value", "4.6");
            material = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("Material"), "value", "S235JR");
        }
        #endregion

        /// <summary>
        /// Two couplers are equal when their XML text matches, which covers only the anchor type,
        /// thread, screw class and material. Two instances whose dimensions differ but whose four
        /// strings match compare equal. A null argument gives false.
        /// </summary>
        public bool Equals(IPrecastCoupler obj)
        {
            if (obj == null) return false;
            // The argument must also implement IDataXMLValues; otherwise the cast throws
            // InvalidCastException. string.Equals compares ordinally, so the comparison is
            // case-sensitive.
            return string.Equals(GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }
    }
}
