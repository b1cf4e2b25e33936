/*
 * Collects candidate anchors from five database tables, has the selected calculation core pick the
 * suitable ones, and shows them as rows the user can apply. The constructor fills the table list,
 * runs the search once and creates the apply command, so the suggestions exist before the view
 * binds. Each table in `tabs` is paired with the anchor type at the same index in `tabTypes`.
 * After the core has filtered them, `suitableAnchors` and `utilizationList` are read index by
 * index. Applying a row finds its anchor again by its name, puts it in the position and restarts
 * the calculation.
 */
using SellaVia.Common;
using SellaVia.Log;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.ViewModel.Resources;
using MITALOR.Windows.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

namespace MITALOR.ViewModel
{
    public class AnchorItem
    {
        public EAnchorType Typ { get; set; }

        public string Text { get; set; }

        public string ImageSource { get; set; }
    }

    /// <summary>
    /// Shared state: `suitableAnchors` and `utilizationList` are filled by the calculation core
    /// through `ref`, and `CalcSelectedItem` later searches `suitableAnchors` by name, so the list
    /// must outlive `multidesign`.
    /// </summary>
    public class MultiDesignViewModel : ViewModelBase, IView
    {
        private List<string> tabs = new List<string>();
        private ObservableCollection<AnchorMxL> suggestions = new ObservableCollection<AnchorMxL>();
        private List<IGarsarixAnchor> suitableAnchors = new List<IGarsarixAnchor>();
        private List<IResults> resultsList = new List<IResults>();
        private List<string> utilizationList = new List<string>();
        private List<string> screwClassList = new List<string>();
        private AnchorMxL selectedGARSARIX = null;

        public ICommand cmdCalcSelectedItem
        {
            get; private set;
        }

        public MultiDesignViewModel()
        {
            if (ViewController != null)
            {
                ViewController.Attach(this);
            }

            // Table names must stay in the same order as `tabTypes` inside `multidesign`. They are
            // added before `multidesign()` runs because that method loops over them.
            tabs.Add("TAB_TFIXX_GV");
            tabs.Add("TAB_1988_GV");
            tabs.Add("TAB_1988_FV");
            tabs.Add("TAB_1980_GV");
            tabs.Add("TAB_1980_FV");

            multidesign();

            cmdCalcSelectedItem = new ActionCommand(CalcSelectedItem, CanCalcSelectedItem);
        }

        public ObservableCollection<AnchorMxL> Suggestions
        {
            get { return this.suggestions; }
            
        }
        public string MulttTtitel
        {
            get
            {
                return MenuResource.BtNameMultiDesign;
            }
        }


        public string AnchorTypHeader
        {
            get
            {
                return GeneralResource.AnchorTyp;
            }
        }

        public string UtilisationHeader
        {
            get
            {
                return GeneralResource.RSUtilisation;
            }
        }

        public string BtSelect
        {
            get
            {
                return GeneralResource.Apply;               
            }
        }

        public string BtCancel
        {
            get
            {
                return GeneralResource.Cancel;
            }
        }

        /// <summary>
        /// Set by the view's selection binding and read only when the apply command runs. A null
        /// value makes the command do nothing.
        /// </summary>
        public AnchorMxL SelectedAnchor
        {
            get
            {
                return selectedGARSARIX;
            }
            set
            {
                selectedGARSARIX = value;
            }
        }

        private void multidesign()
        {
            try
            {
                // Default used only when neither fastener is an IGarsarixAnchor; otherwise the
                // existing screw strength class carries over to every candidate.
                string strengthClass = "4.6";
                var fast1Type = Position.Fastener1.AnchorType;
                var fast2Type = Position.Fastener2.AnchorType;

                // Nothing is searched when both fastener types are below `HBS_EL`, and
                // `Suggestions` keeps its previous contents, which is empty on first construction.
                if (fast1Type<EAnchorType.HBS_EL && fast2Type<EAnchorType.HBS_EL)
                    return;

                // Takes Fastener1's type when it is below `HBS_EL`, otherwise Fastener2's. The
                // chosen type only decides the M-size filter below.
                EAnchorType steel = fast1Type<EAnchorType.HBS_EL ? fast1Type : fast2Type;

                if (Position.Fastener1 is IGarsarixAnchor) strengthClass = ((IGarsarixAnchor)Position.Fastener1).ScrewStrengthClass;
                else if (Position.Fastener2 is IGarsarixAnchor) strengthClass = ((IGarsarixAnchor)Position.Fastener2).ScrewStrengthClass;

                CultureInfo ci = CultureInfo.InvariantCulture;
                List<IGarsarixAnchor> AnchorsList = new List<IGarsarixAnchor>();

                // Anchor type for each table: tabTypes[i] belongs to tabs[i] (the anchor values are
                // not consecutive, so they cannot be counted). Change both lists together.
                EAnchorType[] tabTypes = { EAnchorType.TFIXX_GV, EAnchorType.BOLT_1988_GV, EAnchorType.BOLT_1988_FV, EAnchorType.PLATE_1980_GV, EAnchorType.PLATE_1980_FV }; // same order as tabs
                int iAnchorTyp = 0;

                foreach (string tab in tabs)
                {
                    string strWhere = "";
                    // Only the T-FIXX GV table gets the narrower M20-only filter for the M20 couplers
                    // (MITALOR2 150 group).
                    if (tabTypes[iAnchorTyp] == EAnchorType.TFIXX_GV)
                    {
                        // The inclusive range test relies on the enum order of the values from
                        // `MITALOR2_T_150` to `MITALOR2_U_150`.
                        if(steel >= EAnchorType.MITALOR2_T_150 && steel <= EAnchorType.MITALOR2_U_150)
                            strWhere = "select * from " + tab + " where M = \"M20\" ";
                        else
                            strWhere = "select * from " + tab + " where M = \"M16\" or M = \"M20\" "; 
                    }
                    else
                        strWhere = (steel >= EAnchorType.MITALOR2_T_150 && steel <= EAnchorType.MITALOR2_U_150) ? "select * from " + tab + " where M IN (\"M20\", \"M24\", \"M30\")" : "select * from " + tab + " where M = \"M16\" or M = \"M20\" ";
                    
                    var results = DataBaseService.readDataTable(strWhere, tab);
                    // A null or empty table adds no candidates, but `iAnchorTyp` still advances at
                    // the end of the loop, so later tables keep their matching type.
                    if (results != null && results.Rows.Count > 0)
                    {
                        foreach (DataRow item in results.Rows)
                        {
                            IGarsarixAnchor newAnchor = ApplicationServices.getService<IFactoryService>().createGarsarixAnchor();
                            newAnchor.AnchorType = tabTypes[iAnchorTyp];
                            newAnchor.Thread = (string)item["M"];
                            // The invariant culture makes text values like "12.5" parse the same
                            // under any user locale. The length is stored through the millimetre
                            // indexer.
                            newAnchor.Length[SellaVia.Measurement.Linear.mm] = Convert.ToDouble(item["L"], ci);
                            newAnchor.Hef = Convert.ToDouble(item["hef"], ci);
                            newAnchor.Hnom = Convert.ToDouble(item["hnom"], ci);
                            newAnchor.Smin = Convert.ToDouble(item["Smin"], ci);
                            newAnchor.Cmin = Convert.ToDouble(item["Cmin"], ci);
                            newAnchor.Df = Convert.ToDouble(item["df"], ci);
                            newAnchor.AS = Convert.ToDouble(item["As"], ci);
                            newAnchor.AH = Convert.ToDouble(item["Ah"], ci);
                            newAnchor.Dnom = Convert.ToDouble(item["dnom"], ci);
                            newAnchor.Lf = Convert.ToDouble(item["lf"], ci);
                            newAnchor.K3 = Convert.ToDouble(item["k3"], ci);
                            newAnchor.ScrewStrengthClass = strengthClass;
                            AnchorsList.Add(newAnchor);
                        }
                    }
                    iAnchorTyp++;
                }
                // The core fills the `ref` lists. Only `suitableAnchors` and `utilizationList` are
                // read below, where entry i of one belongs to entry i of the other.
                CalculationService.SelectedCalculationCore.MultiDesign(AnchorsList, ref suitableAnchors, ref resultsList,ref screwClassList, ref utilizationList);

                this.suggestions.Clear();

                for (int i = 0; i < suitableAnchors.Count; i++)
                {

                    // Splits at every 'M'. For example, "XY M16" gives "XY " and "16", which
                    // become Typ "XY" and MxL "M16". Only the first two pieces are used, and a
                    // name with no M-piece is skipped.
                    string[] anchor = suitableAnchors[i].Name.Split(new Char[] { 'M' }, StringSplitOptions.RemoveEmptyEntries);
                    if (anchor.GetLength(0) < 2) continue;
                    string typ = anchor[0];
                    string m = anchor[1];
                    typ = typ.TrimStart();
                    typ = typ.TrimEnd();
                    m = m.TrimStart();
                    m = "M" + m.TrimEnd();

                    
                    // `href` holds Hef. `L` and `ScrewClass` are not set here, so they stay null.
                    suggestions.Add(new AnchorMxL { MxL = m, Typ = typ, href= suitableAnchors[i].Hef, hnom = suitableAnchors[i].Hnom, Smin= suitableAnchors[i].Smin, Cmin= suitableAnchors[i].Cmin, df= suitableAnchors[i].Df, As= suitableAnchors[i].AS, Util = utilizationList[i] });
                }

                firePropertyChangedEvent("Suggestions");
            }
            catch (Exception ex) 
            {
                // Any failure is logged together with the position's data XML. `Suggestions` may
                // then be partly filled.
                IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.Error, ex, dataElementService.Root.GetDataXML(Position));
            }
        }

        private bool CanCalcSelectedItem(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the name as Typ + " " + MxL and finds it in `suitableAnchors`. For the row
        /// above, "XY" + " " + "M16" gives "XY M16" again. A name that does not match that form,
        /// such as one with extra spaces, is not found, and nothing happens.
        /// </summary>
        private void CalcSelectedItem(object parameter)
        {
            try
            {
                AnchorMxL items = SelectedAnchor;
                if(items != null)
                {
                    var newAnchorMxL = suitableAnchors.Find(anchor => anchor.Name == (items.Typ + " " + items.MxL));
                    if(newAnchorMxL != null)
                    {
                        // The chosen anchor replaces whichever fastener is an IGarsarixAnchor,
                        // Fastener1 first. If neither is one, nothing is replaced but the
                        // calculation still starts.
                        if (Position.Fastener1 is IGarsarixAnchor) Position.Fastener1 = newAnchorMxL;
                        else if (Position.Fastener2 is IGarsarixAnchor) Position.Fastener2 = newAnchorMxL;
                        CalculationService.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                string a = ex.Message;
            }
        }

        #region IView
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A change of the whole model announces "Position" again. Other property names are
                // ignored.
                case "IModel": firePropertyChangedEvent("Position");
                    break;
            }
        }
        #endregion IView

        #region IDisposable

        public override void Dispose()
        {
        }

        #endregion IDisposable
    }

    /// <summary>
    /// One row in the suggestion list. `Typ` and `MxL` together must rebuild an anchor's `Name` so
    /// that it can be applied.
    /// </summary>
    public class AnchorMxL
    {
        public string MxL { get; set; }
        public string L { get; set; }
        public string Typ { get; set; }

        public double href { get; set; }

        public double hnom { get; set; }

        public double Smin { get; set; }

        public double Cmin { get; set; }

        public double df { get; set; }

        public double As { get; set; }

        public string Util { get; set; }
        public string ScrewClass { get; set; }
    }
}
