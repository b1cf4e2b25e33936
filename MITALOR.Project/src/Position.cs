/*
 * Models one structural position: two precast elements, a fastener for each, design loads, shared
 * common data and two result sets, with every child's change events re-raised as dotted names such
 * as "PrecastEL1.Thickness". Setting ApplicationCase rebuilds both elements with case-specific
 * edge distances and then calls CalculateTR before assigning them back, so listeners see whole
 * replacements. State is saved either through ISerializable, using the same named keys in
 * GetObjectData and the protected constructor, or through GetXMLValues/SetXMLValues, which rely on
 * a fixed child order and on the child objects already existing. CheckBoundaryCondition compares
 * element dimensions with fastener minimums, and SupReTAnchorageLength derives an anchorage length
 * from whichever fastener is an anchor.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

using System.ComponentModel;
using System.Reflection;

using SellaVia;
using SellaVia.Common;
using SellaVia.Data;

using Contracts = MITALOR.Contracts;
using System.Runtime.Serialization;
using MITALOR.Project.Properties;
using SellaVia.Measurement;
using static SellaVia.Measurement.Linear;
using static SellaVia.Measurement.Pointload;

namespace MITALOR.Project
{
	[Serializable]
	class Position : StructurePosition, Contracts.IPosition, ICloneable, ISerializable
	{
		#region FIELD VALUES
		/// <summary>
		/// Only 0, 1 and 2 trigger geometry changes in the ApplicationCase setter; other values are
		/// stored but adjust nothing.
		/// </summary>
		private int applicationcase = 0;
		private Contracts.ICommon common = null;
		private Contracts.IDesignLoad loads = null;

		private Contracts.IPrecastElement precastEL2 = null;
		private Contracts.IPrecastElement precastEL1 = null;
		private Contracts.IFastener fastener1 = null;
		private Contracts.IFastener fastener2 = null;

		/// <summary>
		/// The two result sets are written and read in a fixed order: MITALOR first, then GARSARIX.
		/// </summary>
		private Contracts.IResults resultsGARSARIX = null;
		private Contracts.IResults resultsMITALOR = null;

		#endregion FIELD VALUES
		#region CONSTRUCTORs

		/// <summary>
		/// Assigning through the setters subscribes this position to each child's PropertyChanged.
		/// The default pairing is a precast coupler on side 1 and an anchor on side 2, which
		/// satisfies the setter and CalculateTR rule that at least one fastener is a precast
		/// coupler.
		/// </summary>
		public Position()
		{
			Common = new Common();
			Loads = new DesignLoad();
			PrecastEL1 = new PrecastElement(1);
			PrecastEL2 = new PrecastElement(2);
			Fastener2 = new GarsarixAnchor();
			Fastener1 = new PrecastCoupler();

			ResultsMITALOR = new Results();
			ResultsGARSARIX = new Results();
		}

		/// <summary>
		/// Children are assigned through their setters so change forwarding is rewired, because the
		/// event field is not serialized. The application case goes straight into the field so the
		/// setter's geometry rewrite does not run on load.
		/// </summary>
		protected Position(SerializationInfo info, StreamingContext context)
		{
			Name = info.GetString("Name");

			applicationcase = (int)info.GetValue("ApplicationCase", typeof(int));
			Common = (Contracts.ICommon)info.GetValue("Common", typeof(Contracts.ICommon));
			Loads = (Contracts.IDesignLoad)info.GetValue("Loads", typeof(Contracts.IDesignLoad));

			PrecastEL1 = (Contracts.IPrecastElement)info.GetValue("PrecastEL1", typeof(Contracts.IPrecastElement));
			PrecastEL2 = (Contracts.IPrecastElement)info.GetValue("PrecastEL2", typeof(Contracts.IPrecastElement));
			Fastener1 = (Contracts.IFastener)info.GetValue("Fastener1", typeof(Contracts.IFastener));
			Fastener2 = (Contracts.IFastener)info.GetValue("Fastener2", typeof(Contracts.IFastener));

			ResultsMITALOR = (Contracts.IResults)info.GetValue("ResultsMITALOR", typeof(Contracts.IResults));
			ResultsGARSARIX = (Contracts.IResults)info.GetValue("ResultsGARSARIX", typeof(Contracts.IResults));
		}
		#endregion CONSTRUCTORs
		#region PROPERTIEs

		/// <summary>
		/// Stored in the base class Text. It only raises the plain event, and only when the value
		/// changes by string equality.
		/// </summary>
		public string Name
		{
			get => Text;
			set
			{
				if (!string.Equals(Name, value))
				{
					var oldValue = Name;
					var newValue = value;

					Text = newValue;
					firePropertyChanged("Name");
				}
			}
		}
		public int ApplicationCase
		{
			get => applicationcase;
			set
			{
				if (!Equals(applicationcase, value))
				{
					var oldValue = ApplicationCase;
					var newValue = value;
					applicationcase = newValue;

					// HR_L2 is the HRmax of whichever fastener is a precast coupler, with
					// Fastener1 checked first. If neither fastener is a coupler, the cast yields
					// null and this line throws.
					var HR_L2 = Fastener1 is Contracts.IPrecastCoupler k ? k.HRmax : (Fastener2 as Contracts.IPrecastCoupler).HRmax;

					// Case 0: element 1's HR is capped by C1 when C1 is not negative, and element
					// 2's HR by its C3. The two inner covers are split as 50 and thickness minus
					// 50, mirrored between the elements. For example, a 200 thick element 1 gets
					// C12 50 and C11 150.
					if (applicationcase == 0)
					{
						// A new element is built from the current one and changed, then assigned
						// at the end of the branch. The setters therefore see a new reference,
						// fire a single "PrecastEL1" event and move the forwarding handler.
						var precastEL1 = new PrecastElement(PrecastEL1);
						precastEL1.HR[mm] = precastEL1.C1[mm] >= 0.0 ? Math.Min(HR_L2, precastEL1.C1[mm]) : HR_L2;
						precastEL1.C3[mm] = 0.0;
						// The check makes adding the flag idempotent; adding the value again to an
						// already-set flag would carry into other bits.
						if (!((precastEL1.Edges & Edge.X2) == Edge.X2)) precastEL1.Edges += (int)Edge.X2;
						precastEL1.C12[mm] = 50;
						precastEL1.C11[mm] = precastEL1.Thickness[mm] - precastEL1.C12[mm];
						precastEL1.IsSupplementaryReinforced = false;
						precastEL1.IsSupplementaryReinforcedShear = false;

						var precastEL2 = new PrecastElement(PrecastEL2);
						precastEL2.Offset[mm] = 0;
						precastEL2.HR[mm] = precastEL2.C3[mm] >= 0.0 ? Math.Min(HR_L2, precastEL2.C3[mm]) : HR_L2;
						precastEL2.C1[mm] = 0.0;
						if (!((precastEL2.Edges & Edge.X1) == Edge.X1)) precastEL2.Edges += (int)Edge.X1;
						precastEL2.C11[mm] = 50;
						precastEL2.C12[mm] = precastEL2.Thickness[mm] - precastEL2.C11[mm];
						precastEL2.IsSupplementaryReinforced = false;
						precastEL2.IsSupplementaryReinforcedShear = false;

						CalculateTR(precastEL1, precastEL2);
						PrecastEL1 = precastEL1;
						PrecastEL2 = precastEL2;
					}
					else if (applicationcase == 1)
					{
						// Case 1: element 1 takes its full thickness as HR, and C3 becomes -1.
						// Negative dimensions are skipped by CheckBoundaryCondition and by the HR
						// caps. C11 copies that -1, and C12 copies C1.
						var precastEL1 = new PrecastElement(PrecastEL1);
						precastEL1.HR[mm] = PrecastEL1.Thickness[mm];
						precastEL1.C3[mm] = -1.0;
						// Subtraction only happens when X2 is set, so the flag is never removed
						// twice.
						if ((precastEL1.Edges & Edge.X2) == Edge.X2) precastEL1.Edges -= (int)Edge.X2;
						precastEL1.C11[mm] = precastEL1.C3[mm];
						precastEL1.C12[mm] = precastEL1.C1[mm];
						precastEL1.IsSupplementaryReinforced = false;
						precastEL1.IsSupplementaryReinforcedShear = false;

						var precastEL2 = new PrecastElement(PrecastEL2);
						precastEL2.Offset[mm] = 0;
						precastEL2.C11[mm] = 50;
						precastEL2.C12[mm] = precastEL2.Thickness[mm] - precastEL2.C11[mm];
						precastEL2.HR[mm] = precastEL2.C3[mm] >= 0.0 ? Math.Min(HR_L2, precastEL2.C3[mm]) : HR_L2;
						precastEL2.IsSupplementaryReinforced = false;
						precastEL2.IsSupplementaryReinforcedShear = false;

						CalculateTR(precastEL1, precastEL2);
						PrecastEL1 = precastEL1;
						PrecastEL2 = precastEL2;
					}
					else if (applicationcase == 2)
					{
						var precastEL1 = new PrecastElement(PrecastEL1);
						// Case 2: element 1 keeps its HR unless it reaches the thickness. In that
						// case HR becomes the smaller of HR_L2 and the thickness.
						precastEL1.HR[mm] = (PrecastEL1.HR[mm] >= PrecastEL1.Thickness[mm]) ? Math.Min(HR_L2, PrecastEL1.Thickness[mm]) : PrecastEL1.HR[mm];
						// The upper limit for C3 is HRmax - tR for a coupler on side 1, otherwise
						// 50. For example, HRmax 150 and tR 40 give 110.
						var C3 = (Fastener1 as Contracts.IPrecastCoupler) is Contracts.IPrecastCoupler p1 ? p1.HRmax - p1.tR : 50.0;
						if ((Fastener1 is Contracts.IPrecastCoupler && (PrecastEL1.C3[mm] > C3 || PrecastEL1.C3[mm] < 50.0))
							|| Fastener1 is Contracts.IGarsarixAnchor && PrecastEL1.C3[mm] < 50.0)
						{
							// An out-of-range C3 becomes half of element 2's thickness, at least
							// 50 and at most the limit. For example, a thickness of 180 with a
							// limit of 110 gives 90.
							precastEL1.C3[mm] = Math.Min(C3, Math.Max(PrecastEL2.Thickness[mm] / 2.0, 50.0));
							if (!((precastEL1.Edges & Edge.X2) == Edge.X2)) precastEL1.Edges += (int)Edge.X2;
						}
						precastEL1.C11[mm] = precastEL1.C3[mm];
						precastEL1.C12[mm] = precastEL1.C1[mm];
						precastEL1.IsSupplementaryReinforced = false;
						precastEL1.IsSupplementaryReinforcedShear = false;

						var precastEL2 = new PrecastElement(PrecastEL2);
						precastEL2.Offset[mm] = 0;
						precastEL2.HR[mm] = precastEL2.C3[mm] >= 0.0 ? Math.Min(HR_L2, precastEL2.C3[mm]) : HR_L2;
						precastEL2.C11[mm] = 50;
						precastEL2.C12[mm] = precastEL2.Thickness[mm] - precastEL2.C11[mm];
						precastEL2.IsSupplementaryReinforced = false;
						precastEL2.IsSupplementaryReinforcedShear = false;

						// These two lines run after element 2 is set up, so element 1's C3 and C11
						// end up equal to element 2's C12, its thickness minus 50. This takes the
						// place of the values chosen above, while the X2 flag set there remains.
						precastEL1.C3[mm] = precastEL2.C12[mm];
						precastEL1.C11[mm] = precastEL2.C12[mm];

						CalculateTR(precastEL1, precastEL2);
						PrecastEL1 = precastEL1;
						PrecastEL2 = precastEL2;
					}

					// Raised after the elements have been replaced, so handlers of
					// "ApplicationCase" already see the new geometry.
					this.firePropertyChanged("ApplicationCase", oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Writes a signed TR for each element, where a positive value is the right-side distance
		/// and a negative value the left. A candidate is a cover plus tR/2, and it fits when it
		/// lies in [tR/2 + C1min, tR/2 + 54]. The method reads the applicationcase field, so that
		/// field must already hold the new case. For example, tR 40 and C1min 30 give the window
		/// [50, 74]. Then C11 150 and C12 50 give C_L 170 and C_R 70, and only C_R fits, so TR =
		/// 70.
		/// </summary>
		public void CalculateTR(Contracts.IPrecastElement preEL1, Contracts.IPrecastElement preEL2)
		{
			var fasEL1 = Fastener1 is Contracts.IPrecastCoupler ? Fastener1 as Contracts.IPrecastCoupler : Fastener2 as Contracts.IPrecastCoupler;
			var cMin = fasEL1.tR / 2.0 + fasEL1.C1min;
			var cMax = fasEL1.tR / 2.0 + 54.0;

			if (applicationcase == 0)
			{
				var C_L = preEL1.C11[mm] + fasEL1.tR / 2.0;
				var C_R = preEL1.C12[mm] + fasEL1.tR / 2.0;
				// A candidate inside the window wins. When both fit, the smaller one is taken, and
				// ties go to the right.
				if (C_R <= cMax && C_R >= cMin)
				{
					if (C_L <= cMax && C_L >= cMin) preEL1.TR[mm] = (C_R <= C_L) ? C_R : -C_L;
					else preEL1.TR[mm] = C_R;
				}
				else if (C_L <= cMax && C_L >= cMin)
				{
					preEL1.TR[mm] = -C_L;
				}
				else
				{
					// When neither fits, a candidate at least cMin is preferred, the smaller if
					// both qualify. When both are below cMin, the larger one is taken.
					if (C_R >= cMin)
					{
						if (C_L > cMin) preEL1.TR[mm] = (C_R <= C_L) ? C_R : -C_L;
						else preEL1.TR[mm] = C_R;
					}
					else
					{
						if (C_L > cMin) preEL1.TR[mm] = -C_L;
						else preEL1.TR[mm] = (C_R >= C_L) ? C_R : -C_L;
					}
				}

				// Element 2 is mirrored: its left distance comes from C12 and its right from C11.
				var C_L2 = preEL2.C12[mm] + fasEL1.tR / 2.0;
				var C_R2 = preEL2.C11[mm] + fasEL1.tR / 2.0;
				if (C_R2 <= cMax && C_R2 >= cMin)
				{
					if (C_L2 <= cMax && C_L2 >= cMin) preEL2.TR[mm] = (C_R2 <= C_L2) ? C_R2 : -C_L2;
					else preEL2.TR[mm] = C_R2;
				}
				else if (C_L2 <= cMax && C_L2 >= cMin)
				{
					preEL2.TR[mm] = -C_L2;
				}
				else
				{
					if (C_R2 > cMin)
					{
						if (C_L2 > cMin) preEL2.TR[mm] = (C_R2 <= C_L2) ? C_R2 : -C_L2;
						else preEL2.TR[mm] = C_R2;
					}
					else
					{
						if (C_L2 > cMin) preEL2.TR[mm] = -C_L2;
						else preEL2.TR[mm] = (C_R2 >= C_L2) ? C_R2 : -C_L2;
					}
				}
			}
			else
			{
				// Element 1 gets a fixed TR outside case 0. Case 1 uses tR itself, and other cases
				// use C3 + tR/2, so C3 90 with tR 40 gives 110. Element 2 then follows the same
				// window selection as in case 0.
				if (applicationcase == 1)
					preEL1.TR[mm] = fasEL1.tR;
				else
					preEL1.TR[mm] = preEL1.C3[mm] + fasEL1.tR / 2.0;

				var C_R = preEL2.C11[mm] + fasEL1.tR / 2.0;
				var C_L2 = preEL2.C12[mm] + fasEL1.tR / 2.0;
				if (C_R <= cMax && C_R >= cMin)
				{
					if (C_L2 <= cMax && C_L2 >= cMin) preEL2.TR[mm] = (C_R <= C_L2) ? C_R : -C_L2;
					else preEL2.TR[mm] = C_R;
				}
				else if (C_L2 <= cMax && C_L2 >= cMin)
				{
					preEL2.TR[mm] = -C_L2;
				}
				else
				{
					if (C_R > cMin)
					{
						if (C_L2 > cMin) preEL2.TR[mm] = (C_R <= C_L2) ? C_R : -C_L2;
						else preEL2.TR[mm] = C_R;
					}
					else
					{
						if (C_L2 > cMin) preEL2.TR[mm] = -C_L2;
						else preEL2.TR[mm] = (C_R >= C_L2) ? C_R : -C_L2;
					}
				}
			}
		}

		/// <summary>
		/// The setter compares by reference. It unhooks the old child before storing the new one,
		/// so only the current instance forwards events. Null is allowed and simply leaves nothing
		/// subscribed. Every child property below follows the same pattern.
		/// </summary>
		public Contracts.ICommon Common
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => common;
			set
			{
				if (!ReferenceEquals(value, Common))
				{
					var oldValue = Common;
					var newValue = value;

					if (Common != null) Common.PropertyChanged -= OnCommonChanged;
					common = newValue;
					if (Common != null) Common.PropertyChanged += OnCommonChanged;

					firePropertyChanged("Common", oldValue, newValue);
				}
			}
		}
		public Contracts.IDesignLoad Loads
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => loads;
			set
			{
				if (!ReferenceEquals(value, Loads))
				{
					var oldValue = Loads;
					var newValue = value;

					if (Loads != null) Loads.PropertyChanged -= OnLoadsChanged;
					loads = newValue;
					if (Loads != null) Loads.PropertyChanged += OnLoadsChanged;

					firePropertyChanged("Loads", oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Replacing the element here, as the ApplicationCase setter does, moves the forwarding
		/// handler to the new instance.
		/// </summary>
		public Contracts.IPrecastElement PrecastEL2
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => precastEL2;
			set
			{
				if (!ReferenceEquals(value, PrecastEL2))
				{
					var oldValue = PrecastEL2;
					var newValue = value;

					if (PrecastEL2 != null) PrecastEL2.PropertyChanged -= OnPrecastEL2Changed;
					precastEL2 = newValue;
					if (PrecastEL2 != null) PrecastEL2.PropertyChanged += OnPrecastEL2Changed;

					firePropertyChanged("PrecastEL2", oldValue, newValue);
				}
			}
		}
		public Contracts.IPrecastElement PrecastEL1
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => precastEL1;
			set
			{
				if (!ReferenceEquals(value, PrecastEL1))
				{
					var oldValue = PrecastEL1;
					var newValue = value;

					if (PrecastEL1 != null) PrecastEL1.PropertyChanged -= OnPrecastEL1Changed;
					precastEL1 = newValue;
					if (PrecastEL1 != null) PrecastEL1.PropertyChanged += OnPrecastEL1Changed;

					firePropertyChanged("PrecastEL1", oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Fastener1 decides several branches elsewhere (coupler or anchor), so replacing it with
		/// the other kind changes CalculateTR, CheckBoundaryCondition and the equality comparison.
		/// </summary>
		public Contracts.IFastener Fastener1
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => fastener1;
			set
			{
				if (!ReferenceEquals(value, Fastener1))
				{
					var oldValue = Fastener1;
					var newValue = value;

					if (Fastener1 != null) Fastener1.PropertyChanged -= OnFastener1Changed;
					fastener1 = newValue;
					if (Fastener1 != null) Fastener1.PropertyChanged += OnFastener1Changed;

					firePropertyChanged("Fastener1", oldValue, newValue);
				}
			}
		}
		public Contracts.IFastener Fastener2
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => fastener2;
			set
			{
				if (!ReferenceEquals(value, Fastener2))
				{
					var oldValue = fastener2;
					var newValue = value;

					if (Fastener2 != null) Fastener2.PropertyChanged -= OnFastener2Changed;
					fastener2 = newValue;
					if (Fastener2 != null) Fastener2.PropertyChanged += OnFastener2Changed;

					firePropertyChanged("Fastener2", oldValue, newValue);
				}
			}
		}
		public Contracts.IResults ResultsMITALOR
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => resultsMITALOR;
			set
			{
				if (!ReferenceEquals(value, ResultsMITALOR))
				{
					var oldValue = resultsMITALOR;
					var newValue = value;

					if (ResultsMITALOR != null) ResultsMITALOR.PropertyChanged -= OnResultsMITALORChanged;
					resultsMITALOR = newValue;
					if (ResultsMITALOR != null) ResultsMITALOR.PropertyChanged += OnResultsMITALORChanged;

					firePropertyChanged("ResultsMITALOR", oldValue, newValue);
				}
			}
		}
		public Contracts.IResults ResultsGARSARIX
		{
			[System.Diagnostics.DebuggerStepThrough]
			get => resultsGARSARIX;
			set
			{
				if (!ReferenceEquals(value, ResultsGARSARIX))
				{
					var oldValue = resultsGARSARIX;
					var newValue = value;

					if (ResultsGARSARIX != null) ResultsGARSARIX.PropertyChanged -= OnResultsGARSARIXChanged;
					resultsGARSARIX = newValue;
					if (ResultsGARSARIX != null) ResultsGARSARIX.PropertyChanged += OnResultsGARSARIXChanged;

					firePropertyChanged("ResultsGARSARIX", oldValue, newValue);
				}
			}
		}
		#endregion PROPERTIEs
		#region Contracts.IClonable Members

		/// <summary>
		/// Delegates to the base class clone and converts with as, so a result that is not an
		/// IPosition comes back as null.
		/// </summary>
		public new Contracts.IPosition Clone() => base.Clone() as Contracts.IPosition;
		#endregion Contracts.IClonable Members

		/// <summary>
		/// The non-generic interface returns the base result unconverted.
		/// </summary>
		object ICloneable.Clone() => base.Clone();

		#region Contracts.IDataXMLValues Members

		/// <summary>
		/// The output order must match SetXMLValues, which reads each wrapper's children by index:
		/// element 1 before 2, fastener 1 before 2, MITALOR before GARSARIX. The "Fastners" tag is
		/// read back under the same spelling. The fields are used directly, so every child must be
		/// non-null here.
		/// </summary>
		public override string GetXMLValues()
		{
			var sb = new StringBuilder();

			sb.Append(XML.ValueString("ApplicationCase", applicationcase.ToString()));
			sb.Append(common.GetXMLValues());
			sb.Append(loads.GetXMLValues());
			sb.Append("<PrecastElements>");
			sb.Append(precastEL1.GetXMLValues());
			sb.Append(precastEL2.GetXMLValues());
			sb.Append("</PrecastElements>");
			sb.Append("<Fastners>");
			sb.Append(fastener1.GetXMLValues());
			sb.Append(fastener2.GetXMLValues());
			sb.Append("</Fastners>");
			sb.Append("<ResultsList>");
			sb.Append(resultsMITALOR.GetXMLValues());
			sb.Append(resultsGARSARIX.GetXMLValues());
			sb.Append("</ResultsList>");
			return sb.ToString();
		}

		/// <summary>
		/// A null node leaves everything unchanged. The application case is written to the field,
		/// so no geometry rewrite and no "ApplicationCase" event happen. The three wrapper nodes
		/// must exist, because ChildNodes is read from each lookup result.
		/// </summary>
		public override void SetXMLValues(XmlNode xmlNode)
		{
			if (xmlNode == null) return;

			applicationcase = XML.GetAttributes<int>(xmlNode.SelectSingleNode("ApplicationCase"), "value", 0);

			// Common and loads read from the position node itself, not from a child node. Loads
			// must be read before the fastener section, which checks Vz and Vx.
			common.SetXMLValues(xmlNode);
			loads.SetXMLValues(xmlNode);

			var elements = xmlNode.SelectSingleNode("PrecastElements").ChildNodes;

			// With fewer than two child nodes, the elements keep their current values. Any extra
			// children are ignored.
			if (elements != null && elements.Count > 1)
			{
				var child = elements[0];
				precastEL1.SetXMLValues(child);
				// A cracked element always ends up splitting-reinforced, and loading never clears
				// a flag already set.
				precastEL1.IsSplittingReinforced = precastEL1.IsCracked || precastEL1.IsSplittingReinforced;

				child = elements[1];
				precastEL2.SetXMLValues(child);
				precastEL2.IsSplittingReinforced = precastEL2.IsCracked || precastEL2.IsSplittingReinforced;
			}
			#region PDF Change Notes ver1.12 2021-10
			// The first child's element name chooses the type of Fastener1: "PrecastCoupler"
			// builds a coupler from its AnchorType, and any other name builds an anchor.
			var fasteners = xmlNode.SelectSingleNode("Fastners").ChildNodes;
			if (fasteners != null && fasteners.Count > 1)
			{
				var child = fasteners[0];
				var fas = child.Name;
				if (fas == "PrecastCoupler")
				{
					var temp = XML.ParseEnum<Contracts.EAnchorType>(child.SelectSingleNode("AnchorType"), "value");
					Fastener1 = new PrecastCoupler(temp);
					// These assign through the setter, so the loaded fastener gets
					// PropertyChanged forwarding and a "Fastener1" event is raised.
					fastener1.SetXMLValues(child);
					// Legacy MITALOR2 types (MITALOR2_T_150..MITALOR2_L_100) are mapped on load: the L types
					// become MITALOR3_L_100, the T and U types MITALOR3_T_100. The original type is kept in Common.Remark.
					if (temp >= Contracts.EAnchorType.MITALOR2_T_150 && temp <= Contracts.EAnchorType.MITALOR2_L_100)
					{
						fastener1.AnchorType = (temp == Contracts.EAnchorType.MITALOR2_L_150 || temp == Contracts.EAnchorType.MITALOR2_L_100) ? Contracts.EAnchorType.MITALOR3_L_100 : Contracts.EAnchorType.MITALOR3_T_100;
						common.Remark += string.Format("(*){0}", Contracts.EAnchorTypeNames.DeclaredName(temp));
					}
					// The thread drops from M20 to M16 unless element 1 is
					// supplementary-reinforced and both Vx and Vz are exactly zero. The remark
					// records ", M20" when this happens. This depends on precastEL1 and loads
					// having been read above.
					if (fastener1.Thread == "M20")
					{//不符合PDF中对 厚度<300 无斜拉的限制
						if (!(precastEL1.IsSupplementaryReinforced && loads.Vz[kN] == 0.0 && loads.Vx[kN] == 0.0))
						{
							fastener1.Thread = "M16";
							common.Remark += string.Format(", M20");
						}
					}
				}
				else
				{
					// Each load creates a new anchor, so the setter fires a "Fastener1" event even
					// when the type does not change.
					Fastener1 = new GarsarixAnchor();
					fastener1.SetXMLValues(child);
				}

				child = fasteners[1];
				// An anchor entry is read into the existing Fastener2 object, with no replacement
				// and no "Fastener2" event. Any other name builds a coupler and applies the same
				// legacy mapping and M20 rule as side 1, using element 2.
				if (child.Name == "GarsarixAnchor")
					fastener2.SetXMLValues(child);
				else
				{
					var temp = XML.ParseEnum<Contracts.EAnchorType>(child.SelectSingleNode("AnchorType"), "value");
					Fastener2 = new PrecastCoupler(temp);
					fastener2.SetXMLValues(child);
					if (temp >= Contracts.EAnchorType.MITALOR2_T_150 && temp <= Contracts.EAnchorType.MITALOR2_L_100)
					{
						fastener2.AnchorType = (temp == Contracts.EAnchorType.MITALOR2_L_150 || temp == Contracts.EAnchorType.MITALOR2_L_100) ? Contracts.EAnchorType.MITALOR3_L_100 : Contracts.EAnchorType.MITALOR3_T_100;
						common.Remark += string.Format("(*){0}", Contracts.EAnchorTypeNames.DeclaredName(temp));
					}
					if (fastener2.Thread == "M20")
					{//不符合PDF中对 厚度<300 无斜拉的限制
						if (!(precastEL2.IsSupplementaryReinforced
							&& loads.Vz[kN] == 0.0 && loads.Vx[kN] == 0.0))
						{
							fastener2.Thread = "M16";
							common.Remark += string.Format(", M20");
						}
					}
				}
			}

			// Results are read by position, with no check of the node names.
			var results = xmlNode.SelectSingleNode("ResultsList").ChildNodes;
			if (results != null && results.Count > 1)
			{
				var child = results[0];
				resultsMITALOR.SetXMLValues(child);
				child = results[1];
				resultsGARSARIX.SetXMLValues(child);
			}
			#endregion PDF Change Notes
		}

		#endregion Contracts.IDataXMLValues Members
		#region ISerializable Members

		/// <summary>
		/// SetType records the runtime type so that deserialization calls its protected
		/// constructor. The keys here must match the ones read there exactly.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(GetType());

			info.AddValue("Name", Name);

			info.AddValue("ApplicationCase", ApplicationCase);
			info.AddValue("Common", Common);
			info.AddValue("Loads", Loads);
			info.AddValue("PrecastEL1", PrecastEL1);
			info.AddValue("PrecastEL2", PrecastEL2);
			info.AddValue("Fastener1", Fastener1);
			info.AddValue("Fastener2", Fastener2);
			info.AddValue("ResultsMITALOR", ResultsMITALOR);
			info.AddValue("ResultsGARSARIX", ResultsGARSARIX);
		}

		#endregion ISerializable Members
		#region INotifyPropertyChanged Members

		/// <summary>
		/// The attribute targets the backing field, so subscribers are not written out with the
		/// object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void firePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// Sends the generic args type, so listeners can read both the old and the new value.
		/// </summary>
		protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
		{
			PropertyChanged?.Invoke(this, new Contracts.PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
		}
		/// <summary>
		/// Re-raises with the caller's sender and args unchanged.
		/// </summary>
		protected virtual void firePropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			PropertyChanged?.Invoke(sender, args);
		}
		/// <summary>
		/// Used for forwarded child events. Plain args are replaced by new args carrying the dotted
		/// name. Generic args are copied through their public Clone(string) method by reflection,
		/// keeping the old and new values and changing only the name, and that method must exist.
		/// Either way, the sender becomes this position.
		/// </summary>
		protected virtual void firePropertyChanged(string propertyName, PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				if (!args.GetType().IsGenericType) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				else
				{
					var clone = args.GetType().GetMethod("Clone", new Type[] { typeof(string) });
					var arg = (PropertyChangedEventArgs)clone.Invoke(args, new object[] { propertyName });
					if (PropertyChanged != null) PropertyChanged(this, arg);
				}
			}
		}
		#endregion NotifyPropertyChanges Members
		#region PropertyChange Events
		/// <summary>
		/// Prefixes the child's property name, so "Remark" on Common arrives as "Common.Remark". A
		/// child that forwards its own nested names produces deeper paths such as "Common.X.Y". The
		/// other handlers differ only in the prefix.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void OnCommonChanged(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("Common" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnLoadsChanged(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("Loads" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnPrecastEL2Changed(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("PrecastEL2" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnPrecastEL1Changed(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("PrecastEL1" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnFastener1Changed(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("Fastener1" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnFastener2Changed(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("Fastener2" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnResultsMITALORChanged(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("ResultsMITALOR" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void OnResultsGARSARIXChanged(object sender, PropertyChangedEventArgs e)
		{
			var propertyName = ("ResultsGARSARIX" + '.' + e.PropertyName);
			firePropertyChanged(propertyName, e);
		}
		#endregion PropertyChange Events

		#region IEquatable Members

		/// <summary>
		/// Compares content, not identity. For each fastener, the interface used is chosen by this
		/// position's fastener, and the other side is converted with as, so fasteners of different
		/// kinds compare against null.
		/// </summary>
		public bool Equals(Contracts.IPosition position)
		{
			return position != null
				//don't test 'Id'! 
				&& Name.Equals(position.Name)
				&& Common.Equals(position.Common)
				&& Loads.Equals(position.Loads)
				&& PrecastEL1.Equals(position.PrecastEL1)
				&& PrecastEL2.Equals(position.PrecastEL2)
				&& (Fastener1 is Contracts.IPrecastCoupler ? (Fastener1 as Contracts.IPrecastCoupler).Equals(position.Fastener1 as Contracts.IPrecastCoupler) : (Fastener1 as Contracts.IGarsarixAnchor).Equals(position.Fastener1 as Contracts.IGarsarixAnchor))
				&& (Fastener2 is Contracts.IPrecastCoupler ? (Fastener2 as Contracts.IPrecastCoupler).Equals(position.Fastener2 as Contracts.IPrecastCoupler) : (Fastener2 as Contracts.IGarsarixAnchor).Equals(position.Fastener2 as Contracts.IGarsarixAnchor))
				&& ApplicationCase == position.ApplicationCase;
		}
		#endregion IEquatable Members

		/// <summary>
		/// 检查结构构件和埋板的几何相关条件是否符合设计要求
		/// </summary>
		/// <returns>符合要求返回true，不符合返回false</returns>
		public bool CheckBoundaryCondition()
		{
			#region 预制构件相关参数检查

			// col_M is 0–2 for a coupler on side 1 and 3–5 for an anchor. An anchor supplies a
			// single Cmin for both minimum distances.
			var col_M = Fastener1 is Contracts.IPrecastCoupler ? ApplicationCase : (ApplicationCase + 3);
			var m_C1 = Fastener1 is Contracts.IPrecastCoupler ? (Fastener1 as Contracts.IPrecastCoupler).C1min : (Fastener1 as Contracts.IGarsarixAnchor).Cmin;
			var m_C2 = Fastener1 is Contracts.IPrecastCoupler ? (Fastener1 as Contracts.IPrecastCoupler).C2min : (Fastener1 as Contracts.IGarsarixAnchor).Cmin;
			var m_C3 = Fastener2 is Contracts.IPrecastCoupler ? (Fastener2 as Contracts.IPrecastCoupler).C1min : (Fastener2 as Contracts.IGarsarixAnchor).Cmin;
			var m_C4 = Fastener2 is Contracts.IPrecastCoupler ? (Fastener2 as Contracts.IPrecastCoupler).C2min : (Fastener2 as Contracts.IGarsarixAnchor).Cmin;

			#region 塔背同厚，改变murmax, murmin, mul及mur
			// -1 marks a dimension as not applicable. Every test below requires a value of at
			// least 0, so negative dimensions are never checked.
			var murmax = -1.0;
			var murmin = -1.0;
			var mulmax = -1.0;
			var murmaxc = -1.0;
			var murminc = -1.0;
			var L = -1.0;
			var R = -1.0;
			var C = -1.0;
			var R2 = -1.0;
			var C2 = -1.0;

			// Columns 0 and 3 use half of element 1's thickness as both upper distances and C1 as
			// the depth limit. The other listed columns use C1, C3 and the thickness. Any other
			// column leaves -1, which skips element 1's distance and depth checks.
			switch (col_M)
			{
				case 0:
				case 3:
				murmax = PrecastEL1.Thickness[mm] / 2.0;
				murmin = PrecastEL1.C2[mm];
				murmaxc = PrecastEL1.Thickness[mm] / 2.0;
				murminc = PrecastEL1.C4[mm];
				mulmax = PrecastEL1.C1[mm];
				break;
				case 1:
				case 2:
				case 4:
				case 5:
				murmax = PrecastEL1.C1[mm];
				murmin = PrecastEL1.C2[mm];
				murmaxc = PrecastEL1.C3[mm];
				murminc = PrecastEL1.C4[mm];
				mulmax = PrecastEL1.Thickness[mm];
				break;
				default:break;
			}

			#endregion 塔背同厚，改变murmax, murmin, mul及mur

			#region 不变尺寸
			// Element 2's distances are the same in every case. Only columns 0 and 3 shift them by
			// Offset; for example, thickness 200 with offset 20 gives L 120 and C 80.
			L = PrecastEL2.Thickness[mm] / 2.0;
			R = PrecastEL2.C2[mm];
			C = PrecastEL2.Thickness[mm] / 2.0;
			R2 = PrecastEL2.C4[mm];
			C2 = PrecastEL2.C3[mm];
			if (col_M == 0 || col_M == 3)
			{
				L += PrecastEL2.Offset[mm];
				C -= PrecastEL2.Offset[mm];
			}
			#endregion 不变尺寸

			// The method returns false at the first dimension below its fastener minimum, and
			// later checks do not run.
			if (((murmax >= 0) && (murmax < m_C1)) || ((murmaxc >= 0) && (murmaxc < m_C1)))
				return false;
			if (((murmin >= 0) && (murmin < m_C2)) || ((murminc >= 0) && (murminc < m_C2)))
				return false;
			if (((L >= 0) && (L < m_C3)) || ((C >= 0) && (C < m_C3)))
				return false;
			if (((R >= 0) && (R < m_C4)) || ((R2 >= 0) && (R2 < m_C4)))
				return false;
			// The addition belongs only to the anchor branch: a coupler needs Hmin, while an
			// anchor needs Hnom plus element 1's nominal cover.
			var h1 = (Fastener1 is Contracts.IPrecastCoupler ? (Fastener1 as Contracts.IPrecastCoupler).Hmin : (Fastener1 as Contracts.IGarsarixAnchor).Hnom + PrecastEL1.Cnom[mm]);
			if ((mulmax >= 0) && (h1 > mulmax))
				return false;
			// Element 2's required depth is compared with its C3, which is skipped when C3 is
			// negative.
			var h21 = (Fastener2 is Contracts.IPrecastCoupler ? (Fastener2 as Contracts.IPrecastCoupler).Hmin : (Fastener2 as Contracts.IGarsarixAnchor).Hnom + PrecastEL2.Cnom[mm]);
			if ((C2 >= 0) && (h21 > C2))
				return false;
			#endregion 预制构件相关参数检查

			return true;
		}

		/// <summary>
		/// 计算补充钢筋的锚固长度
		/// </summary>
		/// <param name="dH">锚杆直径</param>
		/// <param name="dR">发生劈裂的锚固系统长度</param>
		/// <returns>构件整体的配筋长度</returns>
		public double SupReTAnchorageLength(out double dH, out double dR)
		{
			// Fastener1 is checked first, so when both fasteners are anchors, side 1 is used. With
			// no anchor, both outputs are 0 and the result is -1.
			Contracts.IGarsarixAnchor anchor = null;
			Contracts.IPrecastElement precastElement = null;
			if (Fastener1 is Contracts.IGarsarixAnchor)
			{
				anchor = (Contracts.IGarsarixAnchor)Fastener1;
				precastElement = PrecastEL1;
			}

			else if (Fastener2 is Contracts.IGarsarixAnchor)
			{
				anchor = (Contracts.IGarsarixAnchor)Fastener2;
				precastElement = PrecastEL2;
			}

			if (anchor == null || precastElement == null)
			{
				dH = 0;
				dR = 0;
				return -1;
			}

			dH = 0;
			// Parses the digits after the first character, so "M16" gives 16. The table below then
			// overrides the listed sizes. An unlisted thread keeps the parsed number, or 0 if
			// parsing fails. Thread must have at least one character.
			double.TryParse(anchor.Thread.Substring(1), out dH);
			switch (anchor.Thread)
			{
				case "M10": dH = 14; break;
				case "M12": dH = 18; break;
				case "M16": dH = 22; break;
				case "M20": dH = 28; break;
				case "M24": dH = 32; break;
				case "M30": dH = 40; break;
				case "M36": dH = 48; break;
				case "M42": dH = 54; break;
				default: break;
			}

			// Worked example: ReT_Ds 12 with M16 (22) gives 6 + 11 + 20 = 37. The cap of 0.75 ×
			// Hef, with Hef 100, is 75, so dR stays 37.
			dR = 0.5 * precastElement.SupReT.ReT_Ds + 0.5 * dH + 20;
			dR = Math.Min(dR, 0.75 * anchor.Hef);

			// Continuing the example with Cnom 30: 100 - 37/1.5 - 30 ≈ 45.3. The result is not
			// clamped at zero, so it can be negative.
			var len = anchor.Hef - dR / 1.5 - precastElement.Cnom[mm];
			// Since dR/1.5 is subtracted, this bound only changes the result when dR is negative.
			len = Math.Min(len, anchor.Hef - precastElement.Cnom[mm]);

			return len;
		}
	}
}
