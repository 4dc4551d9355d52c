/*
 * Supplies the unit choices for UnitString in the property grid, based on the category of the
 * static SelectedConfiguration, which must be set before the grid opens the list. UnitsOf also
 * gives the base unit used when a configuration is built.
 */
using System.ComponentModel;

namespace Model.Configurations
{
    /// <summary>
    /// Offers the units that suit the selected measurement's category in the property grid.
    /// </summary>
    public class UnitTypeConverter : StringConverter
    {
        public static ScalarMeasurementConfiguration SelectedConfiguration { get; set; }

        public static string[] UnitsOf(UnitCategory category)
        {
            switch (category)
            {
                case UnitCategory.ElectricCurrent:
                    return new[] { "A", "mA", "uA", "nA", "pA", "fA" };
                case UnitCategory.ElectricPotential:
                    return new[] { "V", "mV", "kV" };
                case UnitCategory.Time:
                    return new[] { "s", "ms" };
                default:
                    return new[] { "" };
            }
        }

        public static string BaseUnit(UnitCategory category)
        {
            // The first entry is the base unit: "A" for current, "V" for potential, "s" for time
            // and "" for None.
            return UnitsOf(category)[0];
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // With no selection, the grid shows a plain text box instead of a list.
            return SelectedConfiguration != null;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(UnitsOf(SelectedConfiguration == null ? UnitCategory.None : SelectedConfiguration.Units));
        }
    }
}
