/*
 * Holds one vehicle's descriptive fields as settable strings, such as year, make, model and engine
 * values, with no logic, validation or parsing of its own.
 */
namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// A vehicle as the AAIA tables describe it
    /// </summary>
    public class AAIAVehicle
    {
        public string Year { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string SubModel { get; set; }
        public string Liter { get; set; }
        public string EngDesg { get; set; }
        public string EngType { get; set; }
        public string Fuel { get; set; }
        public string FuelDel { get; set; }
        public string ASP { get; set; }
    }
}
