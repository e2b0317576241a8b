/*
 * Holds a vehicle's descriptive fields as strings, and can refill year, make, model, submodel and
 * an engine description from an AAIAVehicle record.
 */
using DotNetInterfaceUtilities;

namespace mellarel.WS
{
    public class AswVehicle
    {
        public string      Year         { get; set; }
        public string      Make         { get; set; }
        public string      Model        { get; set; }
        public string      SubModel     { get; set; }
        public string      Engine       { get; set; }
        public string      Vin          { get; set; }
        public string      AAIAID       { get; set; }
        public string      Mileage      { get; set; }

        internal void UpdateFromAAIAID(AAIAVehicle aaiaVehicle)
        {
            this.Year = aaiaVehicle.Year;
            this.Make = aaiaVehicle.Make;
            this.Model = aaiaVehicle.Model;
            this.SubModel = aaiaVehicle.SubModel;
            // The parts are joined with single spaces in this order, so an empty part leaves a
            // doubled space; Vin, AAIAID and Mileage are left untouched.
            this.Engine = aaiaVehicle.Liter + "L " + aaiaVehicle.EngDesg + " " + aaiaVehicle.EngType + " " + aaiaVehicle.Fuel + " " + aaiaVehicle.FuelDel + " " + aaiaVehicle.ASP;
        }
    }
}
