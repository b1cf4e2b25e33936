namespace MITALOR.ViewModel {
    /// <summary>
    /// Plain data holder for one item; the string properties default to empty rather than null.
    /// </summary>
    public class MITALORItem
    {
        /// <summary>
        /// Тип даных
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Толщина 
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Резьба
        /// </summary>
        public string Thread { get; set; } = "";

        /// <summary>
        /// Материал
        /// </summary>
        public string Mat { get; set; } = "";

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Артикул
        /// </summary>
        public string ItemNo { get; set; } = "";
    }
}
