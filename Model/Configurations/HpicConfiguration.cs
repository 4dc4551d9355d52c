namespace Model.Configurations
{
    /// <summary>
    /// The ion chamber's settings; Sensitivity is in amps per R/h.
    /// </summary>
    public class HpicConfiguration
    {
        public static HpicConfiguration Instance { get; set; }

        public double Sensitivity { get; set; }
    }
}
