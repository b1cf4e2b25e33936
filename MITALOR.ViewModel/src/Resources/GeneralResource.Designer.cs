namespace MITALOR.ViewModel.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeneralResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneralResource() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MITALOR.ViewModel.Resources.GeneralResource", typeof(GeneralResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string Anchor_Label {
            get {
                return ResourceManager.GetString("Anchor_Label", resourceCulture);
            }
        }

        public static string AnchorDimension {
            get {
                return ResourceManager.GetString("AnchorDimension", resourceCulture);
            }
        }
        
        public static string AnchorHeader {
            get {
                return ResourceManager.GetString("AnchorHeader", resourceCulture);
            }
        }
        
        public static string AnchorInput {
            get {
                return ResourceManager.GetString("AnchorInput", resourceCulture);
            }
        }
        
        public static string AnchorSelect {
            get {
                return ResourceManager.GetString("AnchorSelect", resourceCulture);
            }
        }
        
        public static string AnchorselectHeader {
            get {
                return ResourceManager.GetString("AnchorselectHeader", resourceCulture);
            }
        }
        
        public static string AnchorSelection {
            get {
                return ResourceManager.GetString("AnchorSelection", resourceCulture);
            }
        }
        
        public static string AnchorTyp {
            get {
                return ResourceManager.GetString("AnchorTyp", resourceCulture);
            }
        }
        
        public static string ApplicationType {
            get {
                return ResourceManager.GetString("ApplicationType", resourceCulture);
            }
        }
        
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string BasePt {
            get {
                return ResourceManager.GetString("BasePt", resourceCulture);
            }
        }
        
        public static string BoundaryCondition {
            get {
                return ResourceManager.GetString("BoundaryCondition", resourceCulture);
            }
        }
        
        public static string ButtConnection {
            get {
                return ResourceManager.GetString("ButtConnection", resourceCulture);
            }
        }
        
        public static string caculated_label {
            get {
                return ResourceManager.GetString("caculated_label", resourceCulture);
            }
        }

        public static string calculating {
            get {
                return ResourceManager.GetString("calculating", resourceCulture);
            }
        }

        public static string Calculation {
            get {
                return ResourceManager.GetString("Calculation", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string CMinHint {
            get {
                return ResourceManager.GetString("CMinHint", resourceCulture);
            }
        }
        
        public static string ConcretCover {
            get {
                return ResourceManager.GetString("ConcretCover", resourceCulture);
            }
        }

        public static string ConcretDescription {
            get {
                return ResourceManager.GetString("ConcretDescription", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string ConcretHeader {
            get {
                return ResourceManager.GetString("ConcretHeader", resourceCulture);
            }
        }

        public static string ConcretReinforce {
            get {
                return ResourceManager.GetString("ConcretReinforce", resourceCulture);
            }
        }

        public static string ConcretSpecificWeight {
            get {
                return ResourceManager.GetString("ConcretSpecificWeight", resourceCulture);
            }
        }
        
        public static string Construct {
            get {
                return ResourceManager.GetString("Construct", resourceCulture);
            }
        }
        
        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        public static string ContactUSDesc {
            get {
                return ResourceManager.GetString("ContactUSDesc", resourceCulture);
            }
        }
        
        public static string CornerConnection {
            get {
                return ResourceManager.GetString("CornerConnection", resourceCulture);
            }
        }
        
        public static string Designcode {
            get {
                return ResourceManager.GetString("Designcode", resourceCulture);
            }
        }
        
        public static string DimMinHint {
            get {
                return ResourceManager.GetString("DimMinHint", resourceCulture);
            }
        }
        
        public static string DimValidValHint {
            get {
                return ResourceManager.GetString("DimValidValHint", resourceCulture);
            }
        }
        
        public static string dist_label {
            get {
                return ResourceManager.GetString("dist_label", resourceCulture);
            }
        }
        
        public static string EdgeDistLR {
            get {
                return ResourceManager.GetString("EdgeDistLR", resourceCulture);
            }
        }
        
        public static string EdgeDistOU {
            get {
                return ResourceManager.GetString("EdgeDistOU", resourceCulture);
            }
        }
        
        public static string Errors {
            get {
                return ResourceManager.GetString("Errors", resourceCulture);
            }
        }
        
        public static string Fastner_1 {
            get {
                return ResourceManager.GetString("Fastner_1", resourceCulture);
            }
        }
        
        public static string Fastner_2 {
            get {
                return ResourceManager.GetString("Fastner_2", resourceCulture);
            }
        }
        
        public static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        public static string GapHeader {
            get {
                return ResourceManager.GetString("GapHeader", resourceCulture);
            }
        }
        
        public static string GapWidth {
            get {
                return ResourceManager.GetString("GapWidth", resourceCulture);
            }
        }
        
        public static string GeneralHeader {
            get {
                return ResourceManager.GetString("GeneralHeader", resourceCulture);
            }
        }
        
        public static string GeneralInfo0 {
            get {
                return ResourceManager.GetString("GeneralInfo0", resourceCulture);
            }
        }
        
        public static string GeneralInfo1 {
            get {
                return ResourceManager.GetString("GeneralInfo1", resourceCulture);
            }
        }
        
        public static string GeometryHeader {
            get {
                return ResourceManager.GetString("GeometryHeader", resourceCulture);
            }
        }
        
        public static string GraphicInput {
            get {
                return ResourceManager.GetString("GraphicInput", resourceCulture);
            }
        }
        
        public static string DALNONOCompany {
            get {
                return ResourceManager.GetString("DALNONOCompany", resourceCulture);
            }
        }
        
        public static string MITALORAnchor {
            get {
                return ResourceManager.GetString("MITALORAnchor", resourceCulture);
            }
        }
        
        public static string MITALORApproval {
            get {
                return ResourceManager.GetString("MITALORApproval", resourceCulture);
            }
        }
        
        public static string MITALORHelp {
            get {
                return ResourceManager.GetString("MITALORHelp", resourceCulture);
            }
        }
        
        public static string MITALORHelpDesc {
            get {
                return ResourceManager.GetString("MITALORHelpDesc", resourceCulture);
            }
        }
        
        public static string HintReplaceMITALOR2 {
            get {
                return ResourceManager.GetString("HintReplaceMITALOR2", resourceCulture);
            }
        }
        
        public static string HLoad {
            get {
                return ResourceManager.GetString("HLoad", resourceCulture);
            }
        }
        
        public static string InvalidGapWidth {
            get {
                return ResourceManager.GetString("InvalidGapWidth", resourceCulture);
            }
        }
        
        public static string InvalidNed {
            get {
                return ResourceManager.GetString("InvalidNed", resourceCulture);
            }
        }
        
        public static string InvalidVed {
            get {
                return ResourceManager.GetString("InvalidVed", resourceCulture);
            }
        }
        
        public static string L1_Label {
            get {
                return ResourceManager.GetString("L1_Label", resourceCulture);
            }
        }
        
        public static string L2_Label {
            get {
                return ResourceManager.GetString("L2_Label", resourceCulture);
            }
        }
        
        public static string L3_Label {
            get {
                return ResourceManager.GetString("L3_Label", resourceCulture);
            }
        }
        
        public static string Label_Apply {
            get {
                return ResourceManager.GetString("Label_Apply", resourceCulture);
            }
        }
        
        public static string Label_Cancel {
            get {
                return ResourceManager.GetString("Label_Cancel", resourceCulture);
            }
        }
        
        public static string Label_Print {
            get {
                return ResourceManager.GetString("Label_Print", resourceCulture);
            }
        }
        
        public static string Label_Themes {
            get {
                return ResourceManager.GetString("Label_Themes", resourceCulture);
            }
        }
        
        public static string Left_Label {
            get {
                return ResourceManager.GetString("Left_Label", resourceCulture);
            }
        }
        
        public static string MeldatorCompany {
            get {
                return ResourceManager.GetString("MeldatorCompany", resourceCulture);
            }
        }
        
        public static string Loadcase {
            get {
                return ResourceManager.GetString("Loadcase", resourceCulture);
            }
        }
        
        public static string LoadGrp {
            get {
                return ResourceManager.GetString("LoadGrp", resourceCulture);
            }
        }
        
        public static string LoadsHeader {
            get {
                return ResourceManager.GetString("LoadsHeader", resourceCulture);
            }
        }
        
        public static string MergedReportHint {
            get {
                return ResourceManager.GetString("MergedReportHint", resourceCulture);
            }
        }
        
        public static string MergedReportTitle {
            get {
                return ResourceManager.GetString("MergedReportTitle", resourceCulture);
            }
        }
        
        public static string MinCnomSupReHint {
            get {
                return ResourceManager.GetString("MinCnomSupReHint", resourceCulture);
            }
        }
        
        public static string MINReTDsHint {
            get {
                return ResourceManager.GetString("MINReTDsHint", resourceCulture);
            }
        }
        
        public static string MixedMatHint {
            get {
                return ResourceManager.GetString("MixedMatHint", resourceCulture);
            }
        }
        
        public static string MoreDalnono {
            get {
                return ResourceManager.GetString("MoreDalnono", resourceCulture);
            }
        }
        
        public static string MoreDalnonoDesc {
            get {
                return ResourceManager.GetString("MoreDalnonoDesc", resourceCulture);
            }
        }
        
        public static string MsgMinLb {
            get {
                return ResourceManager.GetString("MsgMinLb", resourceCulture);
            }
        }
        
        public static string NotAllSingleProofsAreSuccessful {
            get {
                return ResourceManager.GetString("NotAllSingleProofsAreSuccessful", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }
        
        public static string OnRequest {
            get {
                return ResourceManager.GetString("OnRequest", resourceCulture);
            }
        }
        
        public static string Opening_label {
            get {
                return ResourceManager.GetString("Opening_label", resourceCulture);
            }
        }
        
        public static string OrderNo {
            get {
                return ResourceManager.GetString("OrderNo", resourceCulture);
            }
        }
        
        public static string OVERLOAD {
            get {
                return ResourceManager.GetString("OVERLOAD", resourceCulture);
            }
        }
        
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        public static string PartlistHeader {
            get {
                return ResourceManager.GetString("PartlistHeader", resourceCulture);
            }
        }
        
        public static string Pos {
            get {
                return ResourceManager.GetString("Pos", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PosSelect {
            get {
                return ResourceManager.GetString("PosSelect", resourceCulture);
            }
        }
        
        public static string PrecastEL {
            get {
                return ResourceManager.GetString("PrecastEL", resourceCulture);
            }
        }
        
        public static string PrjNr {
            get {
                return ResourceManager.GetString("PrjNr", resourceCulture);
            }
        }
        
        public static string ProductParam {
            get {
                return ResourceManager.GetString("ProductParam", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectExplorer {
            get {
                return ResourceManager.GetString("ProjectExplorer", resourceCulture);
            }
        }
        
        public static string ProjectNumber {
            get {
                return ResourceManager.GetString("ProjectNumber", resourceCulture);
            }
        }
        
        public static string ProofsAreSuccessful {
            get {
                return ResourceManager.GetString("ProofsAreSuccessful", resourceCulture);
            }
        }
        
        public static string Remark {
            get {
                return ResourceManager.GetString("Remark", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string Required {
            get {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }
        
        public static string ResultsHeader {
            get {
                return ResourceManager.GetString("ResultsHeader", resourceCulture);
            }
        }
        
        public static string ResultTitle {
            get {
                return ResourceManager.GetString("ResultTitle", resourceCulture);
            }
        }
        
        public static string Right_Label {
            get {
                return ResourceManager.GetString("Right_Label", resourceCulture);
            }
        }
        
        public static string RLoad {
            get {
                return ResourceManager.GetString("RLoad", resourceCulture);
            }
        }
        
        public static string RMinHint {
            get {
                return ResourceManager.GetString("RMinHint", resourceCulture);
            }
        }
        
        public static string RS3DView {
            get {
                return ResourceManager.GetString("RS3DView", resourceCulture);
            }
        }
        
        public static string RSAllgemeinInfo {
            get {
                return ResourceManager.GetString("RSAllgemeinInfo", resourceCulture);
            }
        }
        
        public static string RSAlternative {
            get {
                return ResourceManager.GetString("RSAlternative", resourceCulture);
            }
        }
        
        public static string RSAnchor {
            get {
                return ResourceManager.GetString("RSAnchor", resourceCulture);
            }
        }
        
        public static string RSAnchorConfig {
            get {
                return ResourceManager.GetString("RSAnchorConfig", resourceCulture);
            }
        }
        
        public static string RSAnchorForces {
            get {
                return ResourceManager.GetString("RSAnchorForces", resourceCulture);
            }
        }
        
        public static string RSAnchorHint1 {
            get {
                return ResourceManager.GetString("RSAnchorHint1", resourceCulture);
            }
        }
        
        public static string RSAnchorHint1a {
            get {
                return ResourceManager.GetString("RSAnchorHint1a", resourceCulture);
            }
        }
        
        public static string RSAnchorHint2 {
            get {
                return ResourceManager.GetString("RSAnchorHint2", resourceCulture);
            }
        }
        
        public static string RSAnchorHint3 {
            get {
                return ResourceManager.GetString("RSAnchorHint3", resourceCulture);
            }
        }
        
        public static string RSAnchorHint4 {
            get {
                return ResourceManager.GetString("RSAnchorHint4", resourceCulture);
            }
        }
        
        public static string RSAnchorHint5 {
            get {
                return ResourceManager.GetString("RSAnchorHint5", resourceCulture);
            }
        }
        
        public static string RSAnchorType {
            get {
                return ResourceManager.GetString("RSAnchorType", resourceCulture);
            }
        }
        
        public static string RSAuthor {
            get {
                return ResourceManager.GetString("RSAuthor", resourceCulture);
            }
        }
        
        public static string RSAxis {
            get {
                return ResourceManager.GetString("RSAxis", resourceCulture);
            }
        }
        
        public static string RSBaseThick {
            get {
                return ResourceManager.GetString("RSBaseThick", resourceCulture);
            }
        }
        
        public static string RSBlowOutFailure {
            get {
                return ResourceManager.GetString("RSBlowOutFailure", resourceCulture);
            }
        }
        
        public static string RSBottomEdge {
            get {
                return ResourceManager.GetString("RSBottomEdge", resourceCulture);
            }
        }
        
        public static string RSCalcTitle {
            get {
                return ResourceManager.GetString("RSCalcTitle", resourceCulture);
            }
        }
        
        public static string RSCastInAnchor {
            get {
                return ResourceManager.GetString("RSCastInAnchor", resourceCulture);
            }
        }
        
        public static string RSCombinedFailure {
            get {
                return ResourceManager.GetString("RSCombinedFailure", resourceCulture);
            }
        }
        
        public static string RSCombiWithLeverHint {
            get {
                return ResourceManager.GetString("RSCombiWithLeverHint", resourceCulture);
            }
        }
        
        public static string RSCompany {
            get {
                return ResourceManager.GetString("RSCompany", resourceCulture);
            }
        }
        
        public static string RSCompressionZone {
            get {
                return ResourceManager.GetString("RSCompressionZone", resourceCulture);
            }
        }
        
        public static string RSConcreteClass {
            get {
                return ResourceManager.GetString("RSConcreteClass", resourceCulture);
            }
        }
        
        public static string RSConcreteConeFailure {
            get {
                return ResourceManager.GetString("RSConcreteConeFailure", resourceCulture);
            }
        }
        
        public static string RSConcreteConeFailureLB {
            get {
                return ResourceManager.GetString("RSConcreteConeFailureLB", resourceCulture);
            }
        }
        
        public static string RSConcreteEdgeFailure {
            get {
                return ResourceManager.GetString("RSConcreteEdgeFailure", resourceCulture);
            }
        }
        
        public static string RSConcreteProp {
            get {
                return ResourceManager.GetString("RSConcreteProp", resourceCulture);
            }
        }
        
        public static string RSConcretePryOutFailure {
            get {
                return ResourceManager.GetString("RSConcretePryOutFailure", resourceCulture);
            }
        }
        
        public static string RSConcreteStess {
            get {
                return ResourceManager.GetString("RSConcreteStess", resourceCulture);
            }
        }
        
        public static string RSConcreteStrain {
            get {
                return ResourceManager.GetString("RSConcreteStrain", resourceCulture);
            }
        }
        
        public static string RSConcreteStrength {
            get {
                return ResourceManager.GetString("RSConcreteStrength", resourceCulture);
            }
        }
        
        public static string RSConst {
            get {
                return ResourceManager.GetString("RSConst", resourceCulture);
            }
        }
        
        public static string RSControlBlowOutAt {
            get {
                return ResourceManager.GetString("RSControlBlowOutAt", resourceCulture);
            }
        }
        
        public static string RSCount {
            get {
                return ResourceManager.GetString("RSCount", resourceCulture);
            }
        }
        
        public static string RSDecisiveSituation {
            get {
                return ResourceManager.GetString("RSDecisiveSituation", resourceCulture);
            }
        }
        
        public static string RSDimension {
            get {
                return ResourceManager.GetString("RSDimension", resourceCulture);
            }
        }
        
        public static string RSDirection {
            get {
                return ResourceManager.GetString("RSDirection", resourceCulture);
            }
        }
        
        public static string RSDist {
            get {
                return ResourceManager.GetString("RSDist", resourceCulture);
            }
        }
        
        public static string RSEdgeDist {
            get {
                return ResourceManager.GetString("RSEdgeDist", resourceCulture);
            }
        }
        
        public static string RSEdgeReinforcement {
            get {
                return ResourceManager.GetString("RSEdgeReinforcement", resourceCulture);
            }
        }
        
        public static string RSElemntT {
            get {
                return ResourceManager.GetString("RSElemntT", resourceCulture);
            }
        }
        
        public static string RSEModul {
            get {
                return ResourceManager.GetString("RSEModul", resourceCulture);
            }
        }
        
        public static string RSFixingBolt {
            get {
                return ResourceManager.GetString("RSFixingBolt", resourceCulture);
            }
        }
        
        public static string RSFPAVer {
            get {
                return ResourceManager.GetString("RSFPAVer", resourceCulture);
            }
        }
        
        public static string RSFreeRoatate {
            get {
                return ResourceManager.GetString("RSFreeRoatate", resourceCulture);
            }
        }
        
        public static string RSFrontView {
            get {
                return ResourceManager.GetString("RSFrontView", resourceCulture);
            }
        }
        
        public static string RSGravity {
            get {
                return ResourceManager.GetString("RSGravity", resourceCulture);
            }
        }
        
        public static string RSHead {
            get {
                return ResourceManager.GetString("RSHead", resourceCulture);
            }
        }
        
        public static string RSHef {
            get {
                return ResourceManager.GetString("RSHef", resourceCulture);
            }
        }
        
        public static string RSHeight {
            get {
                return ResourceManager.GetString("RSHeight", resourceCulture);
            }
        }
        
        public static string RSHeightAdjustmentPlate {
            get {
                return ResourceManager.GetString("RSHeightAdjustmentPlate", resourceCulture);
            }
        }
        
        public static string RSHEKBR {
            get {
                return ResourceManager.GetString("RSHEKBR", resourceCulture);
            }
        }
        
        public static string RSHEKHR {
            get {
                return ResourceManager.GetString("RSHEKHR", resourceCulture);
            }
        }
        
        public static string RSHEKLR {
            get {
                return ResourceManager.GetString("RSHEKLR", resourceCulture);
            }
        }
        
        public static string RSHEKT2Fix {
            get {
                return ResourceManager.GetString("RSHEKT2Fix", resourceCulture);
            }
        }
        
        public static string RSHEKTR {
            get {
                return ResourceManager.GetString("RSHEKTR", resourceCulture);
            }
        }
        
        public static string RSHEKVRTAFHint1 {
            get {
                return ResourceManager.GetString("RSHEKVRTAFHint1", resourceCulture);
            }
        }
        
        public static string RSHEKVRTAFHint2 {
            get {
                return ResourceManager.GetString("RSHEKVRTAFHint2", resourceCulture);
            }
        }
        
        public static string RSHEKVRTAFHint3 {
            get {
                return ResourceManager.GetString("RSHEKVRTAFHint3", resourceCulture);
            }
        }
        
        public static string RSHint {
            get {
                return ResourceManager.GetString("RSHint", resourceCulture);
            }
        }
        
        public static string RSHintLines1 {
            get {
                return ResourceManager.GetString("RSHintLines1", resourceCulture);
            }
        }
        
        public static string RSHintLines2 {
            get {
                return ResourceManager.GetString("RSHintLines2", resourceCulture);
            }
        }
        
        public static string RSHintLines3 {
            get {
                return ResourceManager.GetString("RSHintLines3", resourceCulture);
            }
        }
        
        public static string RSHintLines4 {
            get {
                return ResourceManager.GetString("RSHintLines4", resourceCulture);
            }
        }
        
        public static string RSHintLines5 {
            get {
                return ResourceManager.GetString("RSHintLines5", resourceCulture);
            }
        }
        
        public static string RSHintLinesHeader {
            get {
                return ResourceManager.GetString("RSHintLinesHeader", resourceCulture);
            }
        }
        
        public static string RSInsufficient {
            get {
                return ResourceManager.GetString("RSInsufficient", resourceCulture);
            }
        }
        
        public static string RSInteraction {
            get {
                return ResourceManager.GetString("RSInteraction", resourceCulture);
            }
        }
        
        public static string RSItemList {
            get {
                return ResourceManager.GetString("RSItemList", resourceCulture);
            }
        }
        
        public static string RSItemName {
            get {
                return ResourceManager.GetString("RSItemName", resourceCulture);
            }
        }
        
        public static string RSKippmomentHint {
            get {
                return ResourceManager.GetString("RSKippmomentHint", resourceCulture);
            }
        }
        
        public static string RSKippmomentHint2 {
            get {
                return ResourceManager.GetString("RSKippmomentHint2", resourceCulture);
            }
        }
        
        public static string RSKippmomentInkl {
            get {
                return ResourceManager.GetString("RSKippmomentInkl", resourceCulture);
            }
        }
        
        public static string RSLeftEdge {
            get {
                return ResourceManager.GetString("RSLeftEdge", resourceCulture);
            }
        }
        
        public static string RSLength {
            get {
                return ResourceManager.GetString("RSLength", resourceCulture);
            }
        }
        
        public static string RSLever {
            get {
                return ResourceManager.GetString("RSLever", resourceCulture);
            }
        }
        
        public static string RSLoad {
            get {
                return ResourceManager.GetString("RSLoad", resourceCulture);
            }
        }
        
        public static string RSLoadandGeometry {
            get {
                return ResourceManager.GetString("RSLoadandGeometry", resourceCulture);
            }
        }
        
        public static string RSLoadCase {
            get {
                return ResourceManager.GetString("RSLoadCase", resourceCulture);
            }
        }
        
        public static string RSMagneticRecessFormer {
            get {
                return ResourceManager.GetString("RSMagneticRecessFormer", resourceCulture);
            }
        }
        
        public static string RSMomentLoad {
            get {
                return ResourceManager.GetString("RSMomentLoad", resourceCulture);
            }
        }
        
        public static string RSNA {
            get {
                return ResourceManager.GetString("RSNA", resourceCulture);
            }
        }
        
        public static string RSNo {
            get {
                return ResourceManager.GetString("RSNo", resourceCulture);
            }
        }
        
        public static string RSNoResult {
            get {
                return ResourceManager.GetString("RSNoResult", resourceCulture);
            }
        }
        
        public static string RSNotFreeRoatate {
            get {
                return ResourceManager.GetString("RSNotFreeRoatate", resourceCulture);
            }
        }
        
        public static string RSNotRequiredEdgeDist {
            get {
                return ResourceManager.GetString("RSNotRequiredEdgeDist", resourceCulture);
            }
        }
        
        public static string RSNotRequiredVedZero {
            get {
                return ResourceManager.GetString("RSNotRequiredVedZero", resourceCulture);
            }
        }
        
        public static string RSNoValidFixing {
            get {
                return ResourceManager.GetString("RSNoValidFixing", resourceCulture);
            }
        }
        
        public static string RSNr {
            get {
                return ResourceManager.GetString("RSNr", resourceCulture);
            }
        }
        
        public static string RSNut {
            get {
                return ResourceManager.GetString("RSNut", resourceCulture);
            }
        }
        
        public static string RSOr {
            get {
                return ResourceManager.GetString("RSOr", resourceCulture);
            }
        }
        
        public static string RSOtherModeDecisive {
            get {
                return ResourceManager.GetString("RSOtherModeDecisive", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactor {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactor", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactorConcrete {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactorConcrete", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactorShear {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactorShear", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactorSteel {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactorSteel", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactorSupRe {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactorSupRe", resourceCulture);
            }
        }
        
        public static string RSPartialSafetyFactorTension {
            get {
                return ResourceManager.GetString("RSPartialSafetyFactorTension", resourceCulture);
            }
        }
        
        public static string RSPos {
            get {
                return ResourceManager.GetString("RSPos", resourceCulture);
            }
        }
        
        public static string RSPrecastDimension {
            get {
                return ResourceManager.GetString("RSPrecastDimension", resourceCulture);
            }
        }
        
        public static string RSProcuredOnSite {
            get {
                return ResourceManager.GetString("RSProcuredOnSite", resourceCulture);
            }
        }
        
        public static string RSProject {
            get {
                return ResourceManager.GetString("RSProject", resourceCulture);
            }
        }
        
        public static string RSProjectInfo {
            get {
                return ResourceManager.GetString("RSProjectInfo", resourceCulture);
            }
        }
        
        public static string RSProofEdgeDist {
            get {
                return ResourceManager.GetString("RSProofEdgeDist", resourceCulture);
            }
        }
        
        public static string RSProofEdgeDistNotRequired {
            get {
                return ResourceManager.GetString("RSProofEdgeDistNotRequired", resourceCulture);
            }
        }
        
        public static string RSProofHint6354 {
            get {
                return ResourceManager.GetString("RSProofHint6354", resourceCulture);
            }
        }
        
        public static string RSProofHint72263 {
            get {
                return ResourceManager.GetString("RSProofHint72263", resourceCulture);
            }
        }
        
        public static string RSProofHintMITALOR323 {
            get {
                return ResourceManager.GetString("RSProofHintMITALOR323", resourceCulture);
            }
        }
        
        public static string RSProofOverview {
            get {
                return ResourceManager.GetString("RSProofOverview", resourceCulture);
            }
        }
        
        public static string RSProofOverviewTitle {
            get {
                return ResourceManager.GetString("RSProofOverviewTitle", resourceCulture);
            }
        }
        
        public static string RSProofTitle {
            get {
                return ResourceManager.GetString("RSProofTitle", resourceCulture);
            }
        }
        
        public static string RSProofTitle62 {
            get {
                return ResourceManager.GetString("RSProofTitle62", resourceCulture);
            }
        }
        
        public static string RSProofTitle623 {
            get {
                return ResourceManager.GetString("RSProofTitle623", resourceCulture);
            }
        }
        
        public static string RSProofTitle624 {
            get {
                return ResourceManager.GetString("RSProofTitle624", resourceCulture);
            }
        }
        
        public static string RSProofTitle625 {
            get {
                return ResourceManager.GetString("RSProofTitle625", resourceCulture);
            }
        }
        
        public static string RSProofTitle626 {
            get {
                return ResourceManager.GetString("RSProofTitle626", resourceCulture);
            }
        }
        
        public static string RSProofTitle6262 {
            get {
                return ResourceManager.GetString("RSProofTitle6262", resourceCulture);
            }
        }
        
        public static string RSProofTitle6262a {
            get {
                return ResourceManager.GetString("RSProofTitle6262a", resourceCulture);
            }
        }
        
        public static string RSProofTitle6262b {
            get {
                return ResourceManager.GetString("RSProofTitle6262b", resourceCulture);
            }
        }
        
        public static string RSProofTitle627 {
            get {
                return ResourceManager.GetString("RSProofTitle627", resourceCulture);
            }
        }
        
        public static string RSProofTitle628 {
            get {
                return ResourceManager.GetString("RSProofTitle628", resourceCulture);
            }
        }
        
        public static string RSProofTitle629 {
            get {
                return ResourceManager.GetString("RSProofTitle629", resourceCulture);
            }
        }
        
        public static string RSProofTitle63 {
            get {
                return ResourceManager.GetString("RSProofTitle63", resourceCulture);
            }
        }
        
        public static string RSProofTitle633 {
            get {
                return ResourceManager.GetString("RSProofTitle633", resourceCulture);
            }
        }
        
        public static string RSProofTitle6331 {
            get {
                return ResourceManager.GetString("RSProofTitle6331", resourceCulture);
            }
        }
        
        public static string RSProofTitle6332 {
            get {
                return ResourceManager.GetString("RSProofTitle6332", resourceCulture);
            }
        }
        
        public static string RSProofTitle634 {
            get {
                return ResourceManager.GetString("RSProofTitle634", resourceCulture);
            }
        }
        
        public static string RSProofTitle635 {
            get {
                return ResourceManager.GetString("RSProofTitle635", resourceCulture);
            }
        }
        
        public static string RSProofTitle6353 {
            get {
                return ResourceManager.GetString("RSProofTitle6353", resourceCulture);
            }
        }
        
        public static string RSProofTitle6354 {
            get {
                return ResourceManager.GetString("RSProofTitle6354", resourceCulture);
            }
        }
        
        public static string RSProofTitle64 {
            get {
                return ResourceManager.GetString("RSProofTitle64", resourceCulture);
            }
        }
        
        public static string RSProofTitle6411 {
            get {
                return ResourceManager.GetString("RSProofTitle6411", resourceCulture);
            }
        }
        
        public static string RSProofTitle6412 {
            get {
                return ResourceManager.GetString("RSProofTitle6412", resourceCulture);
            }
        }
        
        public static string RSProofTitle721 {
            get {
                return ResourceManager.GetString("RSProofTitle721", resourceCulture);
            }
        }
        
        public static string RSProofTitle7213 {
            get {
                return ResourceManager.GetString("RSProofTitle7213", resourceCulture);
            }
        }
        
        public static string RSProofTitle7214 {
            get {
                return ResourceManager.GetString("RSProofTitle7214", resourceCulture);
            }
        }
        
        public static string RSProofTitle7215 {
            get {
                return ResourceManager.GetString("RSProofTitle7215", resourceCulture);
            }
        }
        
        public static string RSProofTitle7217 {
            get {
                return ResourceManager.GetString("RSProofTitle7217", resourceCulture);
            }
        }
        
        public static string RSProofTitle72172 {
            get {
                return ResourceManager.GetString("RSProofTitle72172", resourceCulture);
            }
        }
        
        public static string RSProofTitle72172b1 {
            get {
                return ResourceManager.GetString("RSProofTitle72172b1", resourceCulture);
            }
        }
        
        public static string RSProofTitle72172b2 {
            get {
                return ResourceManager.GetString("RSProofTitle72172b2", resourceCulture);
            }
        }
        
        public static string RSProofTitle7218 {
            get {
                return ResourceManager.GetString("RSProofTitle7218", resourceCulture);
            }
        }
        
        public static string RSProofTitle72191 {
            get {
                return ResourceManager.GetString("RSProofTitle72191", resourceCulture);
            }
        }
        
        public static string RSProofTitle72192 {
            get {
                return ResourceManager.GetString("RSProofTitle72192", resourceCulture);
            }
        }
        
        public static string RSProofTitle722 {
            get {
                return ResourceManager.GetString("RSProofTitle722", resourceCulture);
            }
        }
        
        public static string RSProofTitle7223 {
            get {
                return ResourceManager.GetString("RSProofTitle7223", resourceCulture);
            }
        }
        
        public static string RSProofTitle72231 {
            get {
                return ResourceManager.GetString("RSProofTitle72231", resourceCulture);
            }
        }
        
        public static string RSProofTitle72232 {
            get {
                return ResourceManager.GetString("RSProofTitle72232", resourceCulture);
            }
        }
        
        public static string RSProofTitle7224 {
            get {
                return ResourceManager.GetString("RSProofTitle7224", resourceCulture);
            }
        }
        
        public static string RSProofTitle7225 {
            get {
                return ResourceManager.GetString("RSProofTitle7225", resourceCulture);
            }
        }
        
        public static string RSProofTitle72262 {
            get {
                return ResourceManager.GetString("RSProofTitle72262", resourceCulture);
            }
        }
        
        public static string RSProofTitle72263 {
            get {
                return ResourceManager.GetString("RSProofTitle72263", resourceCulture);
            }
        }
        
        public static string RSProofTitle723 {
            get {
                return ResourceManager.GetString("RSProofTitle723", resourceCulture);
            }
        }
        
        public static string RSProofTitle7231 {
            get {
                return ResourceManager.GetString("RSProofTitle7231", resourceCulture);
            }
        }
        
        public static string RSProofTitle7231a {
            get {
                return ResourceManager.GetString("RSProofTitle7231a", resourceCulture);
            }
        }
        
        public static string RSProofTitle7231b {
            get {
                return ResourceManager.GetString("RSProofTitle7231b", resourceCulture);
            }
        }
        
        public static string RSProofTitle7232 {
            get {
                return ResourceManager.GetString("RSProofTitle7232", resourceCulture);
            }
        }
        
        public static string RSProofTitle72321 {
            get {
                return ResourceManager.GetString("RSProofTitle72321", resourceCulture);
            }
        }
        
        public static string RSProofTitle723Other {
            get {
                return ResourceManager.GetString("RSProofTitle723Other", resourceCulture);
            }
        }
        
        public static string RSProofTitle723Steel {
            get {
                return ResourceManager.GetString("RSProofTitle723Steel", resourceCulture);
            }
        }
        
        public static string RSProofTitle842_S {
            get {
                return ResourceManager.GetString("RSProofTitle842_S", resourceCulture);
            }
        }
        
        public static string RSProofTitle842_S1 {
            get {
                return ResourceManager.GetString("RSProofTitle842_S1", resourceCulture);
            }
        }
        
        public static string RSProofTitle842_T {
            get {
                return ResourceManager.GetString("RSProofTitle842_T", resourceCulture);
            }
        }
        
        public static string RSProofTitle842_T1 {
            get {
                return ResourceManager.GetString("RSProofTitle842_T1", resourceCulture);
            }
        }
        
        public static string RSProofTitleD32 {
            get {
                return ResourceManager.GetString("RSProofTitleD32", resourceCulture);
            }
        }
        
        public static string RSProofTitleD321 {
            get {
                return ResourceManager.GetString("RSProofTitleD321", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3211 {
            get {
                return ResourceManager.GetString("RSProofTitleD3211", resourceCulture);
            }
        }
        
        public static string RSProofTitleD322 {
            get {
                return ResourceManager.GetString("RSProofTitleD322", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3221 {
            get {
                return ResourceManager.GetString("RSProofTitleD3221", resourceCulture);
            }
        }
        
        public static string RSProofTitleD323 {
            get {
                return ResourceManager.GetString("RSProofTitleD323", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3231 {
            get {
                return ResourceManager.GetString("RSProofTitleD3231", resourceCulture);
            }
        }
        
        public static string RSProofTitleD324 {
            get {
                return ResourceManager.GetString("RSProofTitleD324", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3241 {
            get {
                return ResourceManager.GetString("RSProofTitleD3241", resourceCulture);
            }
        }
        
        public static string RSProofTitleD325 {
            get {
                return ResourceManager.GetString("RSProofTitleD325", resourceCulture);
            }
        }
        
        public static string RSProofTitleD33 {
            get {
                return ResourceManager.GetString("RSProofTitleD33", resourceCulture);
            }
        }
        
        public static string RSProofTitleD331 {
            get {
                return ResourceManager.GetString("RSProofTitleD331", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3311 {
            get {
                return ResourceManager.GetString("RSProofTitleD3311", resourceCulture);
            }
        }
        
        public static string RSProofTitleD33111 {
            get {
                return ResourceManager.GetString("RSProofTitleD33111", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3312 {
            get {
                return ResourceManager.GetString("RSProofTitleD3312", resourceCulture);
            }
        }
        
        public static string RSProofTitleD33121 {
            get {
                return ResourceManager.GetString("RSProofTitleD33121", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3313 {
            get {
                return ResourceManager.GetString("RSProofTitleD3313", resourceCulture);
            }
        }
        
        public static string RSProofTitleD332 {
            get {
                return ResourceManager.GetString("RSProofTitleD332", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3321 {
            get {
                return ResourceManager.GetString("RSProofTitleD3321", resourceCulture);
            }
        }
        
        public static string RSProofTitleD333 {
            get {
                return ResourceManager.GetString("RSProofTitleD333", resourceCulture);
            }
        }
        
        public static string RSProofTitleD3331 {
            get {
                return ResourceManager.GetString("RSProofTitleD3331", resourceCulture);
            }
        }
        
        public static string RSProofTitleD334 {
            get {
                return ResourceManager.GetString("RSProofTitleD334", resourceCulture);
            }
        }
        
        public static string RSProofTitleD34 {
            get {
                return ResourceManager.GetString("RSProofTitleD34", resourceCulture);
            }
        }
        
        public static string RSProofTitleD341 {
            get {
                return ResourceManager.GetString("RSProofTitleD341", resourceCulture);
            }
        }
        
        public static string RSProofTitleD42 {
            get {
                return ResourceManager.GetString("RSProofTitleD42", resourceCulture);
            }
        }
        
        public static string RSProofTitleD421 {
            get {
                return ResourceManager.GetString("RSProofTitleD421", resourceCulture);
            }
        }
        
        public static string RSProofTitleD422 {
            get {
                return ResourceManager.GetString("RSProofTitleD422", resourceCulture);
            }
        }
        
        public static string RSProofTitleD423 {
            get {
                return ResourceManager.GetString("RSProofTitleD423", resourceCulture);
            }
        }
        
        public static string RSProofTitleD424 {
            get {
                return ResourceManager.GetString("RSProofTitleD424", resourceCulture);
            }
        }
        
        public static string RSProofTitleD425 {
            get {
                return ResourceManager.GetString("RSProofTitleD425", resourceCulture);
            }
        }
        
        public static string RSProofTitleD43 {
            get {
                return ResourceManager.GetString("RSProofTitleD43", resourceCulture);
            }
        }
        
        public static string RSProofTitleD431 {
            get {
                return ResourceManager.GetString("RSProofTitleD431", resourceCulture);
            }
        }
        
        public static string RSProofTitleD4311 {
            get {
                return ResourceManager.GetString("RSProofTitleD4311", resourceCulture);
            }
        }
        
        public static string RSProofTitleD4312 {
            get {
                return ResourceManager.GetString("RSProofTitleD4312", resourceCulture);
            }
        }
        
        public static string RSProofTitleD432 {
            get {
                return ResourceManager.GetString("RSProofTitleD432", resourceCulture);
            }
        }
        
        public static string RSProofTitleD433 {
            get {
                return ResourceManager.GetString("RSProofTitleD433", resourceCulture);
            }
        }
        
        public static string RSProofTitleD44 {
            get {
                return ResourceManager.GetString("RSProofTitleD44", resourceCulture);
            }
        }
        
        public static string RSProofTitleDAfStb615 {
            get {
                return ResourceManager.GetString("RSProofTitleDAfStb615", resourceCulture);
            }
        }
        
        public static string RSProofTitleEC2 {
            get {
                return ResourceManager.GetString("RSProofTitleEC2", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR311 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR311", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR312 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR312", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR312Hint {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR312Hint", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR313 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR313", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR314 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR314", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR315 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR315", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR321 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR321", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR321HintEmax {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR321HintEmax", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR322 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR322", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR323 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR323", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR7219 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR7219", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR72191 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR72191", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALOR72192 {
            get {
                return ResourceManager.GetString("RSProofTitleMITALOR72192", resourceCulture);
            }
        }
        
        public static string RSProofTitleMITALORCombi {
            get {
                return ResourceManager.GetString("RSProofTitleMITALORCombi", resourceCulture);
            }
        }
        
        public static string RSProofTitleQuer {
            get {
                return ResourceManager.GetString("RSProofTitleQuer", resourceCulture);
            }
        }
        
        public static string RSProofTitleZug {
            get {
                return ResourceManager.GetString("RSProofTitleZug", resourceCulture);
            }
        }
        
        public static string RSPullOutFailure {
            get {
                return ResourceManager.GetString("RSPullOutFailure", resourceCulture);
            }
        }
        
        public static string RSQuality {
            get {
                return ResourceManager.GetString("RSQuality", resourceCulture);
            }
        }
        
        public static string RSRecess {
            get {
                return ResourceManager.GetString("RSRecess", resourceCulture);
            }
        }
        
        public static string RSRecessFormer {
            get {
                return ResourceManager.GetString("RSRecessFormer", resourceCulture);
            }
        }
        
        public static string RSRecessFormerHint {
            get {
                return ResourceManager.GetString("RSRecessFormerHint", resourceCulture);
            }
        }
        
        public static string RSRecessFormerMag {
            get {
                return ResourceManager.GetString("RSRecessFormerMag", resourceCulture);
            }
        }
        
        public static string RSRecessFormerMagS {
            get {
                return ResourceManager.GetString("RSRecessFormerMagS", resourceCulture);
            }
        }
        
        public static string RSRecessFormerScrew {
            get {
                return ResourceManager.GetString("RSRecessFormerScrew", resourceCulture);
            }
        }
        
        public static string RSRef {
            get {
                return ResourceManager.GetString("RSRef", resourceCulture);
            }
        }
        
        public static string RSRelyOnSupRe {
            get {
                return ResourceManager.GetString("RSRelyOnSupRe", resourceCulture);
            }
        }
        
        public static string RSReportTitleGARSARIX {
            get {
                return ResourceManager.GetString("RSReportTitleGARSARIX", resourceCulture);
            }
        }
        
        public static string RSReportTitleDEMUEC2 {
            get {
                return ResourceManager.GetString("RSReportTitleDEMUEC2", resourceCulture);
            }
        }
        
        public static string RSReportTitleMITALOR {
            get {
                return ResourceManager.GetString("RSReportTitleMITALOR", resourceCulture);
            }
        }
        
        public static string RSRequiredAsSplitting {
            get {
                return ResourceManager.GetString("RSRequiredAsSplitting", resourceCulture);
            }
        }
        
        public static string RSResultingCompression {
            get {
                return ResourceManager.GetString("RSResultingCompression", resourceCulture);
            }
        }
        
        public static string RSResultingForces {
            get {
                return ResourceManager.GetString("RSResultingForces", resourceCulture);
            }
        }
        
        public static string RSResultingShear {
            get {
                return ResourceManager.GetString("RSResultingShear", resourceCulture);
            }
        }
        
        public static string RSResultingTension {
            get {
                return ResourceManager.GetString("RSResultingTension", resourceCulture);
            }
        }
        
        public static string RSRightEdge {
            get {
                return ResourceManager.GetString("RSRightEdge", resourceCulture);
            }
        }
        
        public static string RSRksShear {
            get {
                return ResourceManager.GetString("RSRksShear", resourceCulture);
            }
        }
        
        public static string RSRksTension {
            get {
                return ResourceManager.GetString("RSRksTension", resourceCulture);
            }
        }
        
        public static string RSSafeFactor {
            get {
                return ResourceManager.GetString("RSSafeFactor", resourceCulture);
            }
        }
        
        public static string RSScrew {
            get {
                return ResourceManager.GetString("RSScrew", resourceCulture);
            }
        }
        
        public static string RSScrewFixingFormer {
            get {
                return ResourceManager.GetString("RSScrewFixingFormer", resourceCulture);
            }
        }
        
        public static string RSSef {
            get {
                return ResourceManager.GetString("RSSef", resourceCulture);
            }
        }
        
        public static string RSSerratedPlate {
            get {
                return ResourceManager.GetString("RSSerratedPlate", resourceCulture);
            }
        }
        
        public static string RSShearFailureMode {
            get {
                return ResourceManager.GetString("RSShearFailureMode", resourceCulture);
            }
        }
        
        public static string RSShearIndex {
            get {
                return ResourceManager.GetString("RSShearIndex", resourceCulture);
            }
        }
        
        public static string RSShearLoad {
            get {
                return ResourceManager.GetString("RSShearLoad", resourceCulture);
            }
        }
        
        public static string RSShims {
            get {
                return ResourceManager.GetString("RSShims", resourceCulture);
            }
        }
        
        public static string RSShimsCountHint {
            get {
                return ResourceManager.GetString("RSShimsCountHint", resourceCulture);
            }
        }
        
        public static string RSSideView {
            get {
                return ResourceManager.GetString("RSSideView", resourceCulture);
            }
        }
        
        public static string RSSpilittingFailure {
            get {
                return ResourceManager.GetString("RSSpilittingFailure", resourceCulture);
            }
        }
        
        public static string RSSplitHintTitle {
            get {
                return ResourceManager.GetString("RSSplitHintTitle", resourceCulture);
            }
        }
        
        public static string RSSplittingInstallation {
            get {
                return ResourceManager.GetString("RSSplittingInstallation", resourceCulture);
            }
        }
        
        public static string RSSplittingInstallationHint {
            get {
                return ResourceManager.GetString("RSSplittingInstallationHint", resourceCulture);
            }
        }
        
        public static string RSSplittingLoading {
            get {
                return ResourceManager.GetString("RSSplittingLoading", resourceCulture);
            }
        }
        
        public static string RSStandoff {
            get {
                return ResourceManager.GetString("RSStandoff", resourceCulture);
            }
        }
        
        public static string RSStaticCalculation {
            get {
                return ResourceManager.GetString("RSStaticCalculation", resourceCulture);
            }
        }
        
        public static string RSSteelFailure {
            get {
                return ResourceManager.GetString("RSSteelFailure", resourceCulture);
            }
        }
        
        public static string RSSteelFailureDecisive {
            get {
                return ResourceManager.GetString("RSSteelFailureDecisive", resourceCulture);
            }
        }
        
        public static string RSSteelFailureShear {
            get {
                return ResourceManager.GetString("RSSteelFailureShear", resourceCulture);
            }
        }
        
        public static string RSSufficient {
            get {
                return ResourceManager.GetString("RSSufficient", resourceCulture);
            }
        }
        
        public static string RSSupReBondG {
            get {
                return ResourceManager.GetString("RSSupReBondG", resourceCulture);
            }
        }
        
        public static string RSSupReBondM {
            get {
                return ResourceManager.GetString("RSSupReBondM", resourceCulture);
            }
        }
        
        public static string RSSUpRELayout {
            get {
                return ResourceManager.GetString("RSSUpRELayout", resourceCulture);
            }
        }
        
        public static string RSSupReS {
            get {
                return ResourceManager.GetString("RSSupReS", resourceCulture);
            }
        }
        
        public static string RSSupReSBond {
            get {
                return ResourceManager.GetString("RSSupReSBond", resourceCulture);
            }
        }
        
        public static string RSSupReSCount {
            get {
                return ResourceManager.GetString("RSSupReSCount", resourceCulture);
            }
        }
        
        public static string RSSupReSDs {
            get {
                return ResourceManager.GetString("RSSupReSDs", resourceCulture);
            }
        }
        
        public static string RSSupReSFyk {
            get {
                return ResourceManager.GetString("RSSupReSFyk", resourceCulture);
            }
        }
        
        public static string RSSupReSHint {
            get {
                return ResourceManager.GetString("RSSupReSHint", resourceCulture);
            }
        }
        
        public static string RSSupReSHintTitle {
            get {
                return ResourceManager.GetString("RSSupReSHintTitle", resourceCulture);
            }
        }
        
        public static string RSSupReSHooked {
            get {
                return ResourceManager.GetString("RSSupReSHooked", resourceCulture);
            }
        }
        
        public static string RSSupReSSteelFailure {
            get {
                return ResourceManager.GetString("RSSupReSSteelFailure", resourceCulture);
            }
        }
        
        public static string RSSupReT {
            get {
                return ResourceManager.GetString("RSSupReT", resourceCulture);
            }
        }

        public static string RSSupReTAnchorageFailure {
            get {
                return ResourceManager.GetString("RSSupReTAnchorageFailure", resourceCulture);
            }
        }
        
        public static string RSSupReTBond {
            get {
                return ResourceManager.GetString("RSSupReTBond", resourceCulture);
            }
        }
        
        public static string RSSupReTCount {
            get {
                return ResourceManager.GetString("RSSupReTCount", resourceCulture);
            }
        }
        
        public static string RSSupReTDs {
            get {
                return ResourceManager.GetString("RSSupReTDs", resourceCulture);
            }
        }
        
        public static string RSSupReTFyk {
            get {
                return ResourceManager.GetString("RSSupReTFyk", resourceCulture);
            }
        }
        
        public static string RSSupReTHint {
            get {
                return ResourceManager.GetString("RSSupReTHint", resourceCulture);
            }
        }
        
        public static string RSSupReTHintTitle {
            get {
                return ResourceManager.GetString("RSSupReTHintTitle", resourceCulture);
            }
        }
        
        public static string RSSupReTHooked {
            get {
                return ResourceManager.GetString("RSSupReTHooked", resourceCulture);
            }
        }
        
        public static string RSSupReTSteelFailure {
            get {
                return ResourceManager.GetString("RSSupReTSteelFailure", resourceCulture);
            }
        }
        
        public static string RSSystemAssumptions {
            get {
                return ResourceManager.GetString("RSSystemAssumptions", resourceCulture);
            }
        }
        
        public static string RSTensionFailureMode {
            get {
                return ResourceManager.GetString("RSTensionFailureMode", resourceCulture);
            }
        }
        
        public static string RSTensionIndex {
            get {
                return ResourceManager.GetString("RSTensionIndex", resourceCulture);
            }
        }
        
        public static string RSTensionLoad {
            get {
                return ResourceManager.GetString("RSTensionLoad", resourceCulture);
            }
        }
        
        public static string RSThick {
            get {
                return ResourceManager.GetString("RSThick", resourceCulture);
            }
        }
        
        public static string RSTopEdge {
            get {
                return ResourceManager.GetString("RSTopEdge", resourceCulture);
            }
        }
        
        public static string RSTopView {
            get {
                return ResourceManager.GetString("RSTopView", resourceCulture);
            }
        }
        
        public static string RSTorsionLoad {
            get {
                return ResourceManager.GetString("RSTorsionLoad", resourceCulture);
            }
        }
        
        public static string RSUtilisation {
            get {
                return ResourceManager.GetString("RSUtilisation", resourceCulture);
            }
        }
        
        public static string RSUtilizationRate {
            get {
                return ResourceManager.GetString("RSUtilizationRate", resourceCulture);
            }
        }
        
        public static string RSVRTAF_R {
            get {
                return ResourceManager.GetString("RSVRTAF_R", resourceCulture);
            }
        }
        
        public static string RSWasher {
            get {
                return ResourceManager.GetString("RSWasher", resourceCulture);
            }
        }
        
        public static string RSWithLever {
            get {
                return ResourceManager.GetString("RSWithLever", resourceCulture);
            }
        }
        
        public static string RSWithoutLever {
            get {
                return ResourceManager.GetString("RSWithoutLever", resourceCulture);
            }
        }
        
        public static string RSYes {
            get {
                return ResourceManager.GetString("RSYes", resourceCulture);
            }
        }
        
        public static string ScrewProposal {
            get {
                return ResourceManager.GetString("ScrewProposal", resourceCulture);
            }
        }
        
        public static string ScrewStrengthClass {
            get {
                return ResourceManager.GetString("ScrewStrengthClass", resourceCulture);
            }
        }
        
        public static string ScrewThread {
            get {
                return ResourceManager.GetString("ScrewThread", resourceCulture);
            }
        }
        
        public static string Shims {
            get {
                return ResourceManager.GetString("Shims", resourceCulture);
            }
        }
        
        public static string SlabHeight {
            get {
                return ResourceManager.GetString("SlabHeight", resourceCulture);
            }
        }
        
        public static string SlabThick {
            get {
                return ResourceManager.GetString("SlabThick", resourceCulture);
            }
        }
        
        public static string SlabWidth {
            get {
                return ResourceManager.GetString("SlabWidth", resourceCulture);
            }
        }
        
        public static string SupReStirrupMITALOR1 {
            get {
                return ResourceManager.GetString("SupReStirrupMITALOR1", resourceCulture);
            }
        }
        
        public static string SupReStirrupMITALOR2 {
            get {
                return ResourceManager.GetString("SupReStirrupMITALOR2", resourceCulture);
            }
        }
        
        public static string SupReStirrupMITALOR3 {
            get {
                return ResourceManager.GetString("SupReStirrupMITALOR3", resourceCulture);
            }
        }
        
        public static string TConnection {
            get {
                return ResourceManager.GetString("TConnection", resourceCulture);
            }
        }
        
        public static string TMaxHint {
            get {
                return ResourceManager.GetString("TMaxHint", resourceCulture);
            }
        }
        
        public static string TMinHint {
            get {
                return ResourceManager.GetString("TMinHint", resourceCulture);
            }
        }
        
        public static string ToolTipApply {
            get {
                return ResourceManager.GetString("ToolTipApply", resourceCulture);
            }
        }
        
        public static string ToolTipCalculate {
            get {
                return ResourceManager.GetString("ToolTipCalculate", resourceCulture);
            }
        }
        
        public static string ValidHeader {
            get {
                return ResourceManager.GetString("ValidHeader", resourceCulture);
            }
        }
        
        public static string VLoad {
            get {
                return ResourceManager.GetString("VLoad", resourceCulture);
            }
        }
        
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
    }
}
