/*
 * Dual COM interfaces for the vehicle data that WSClient returns: a vehicle built from year, make,
 * model, submodel, engine and country, and the small types it refers to, each with an Id and a
 * Description. Make, Model and Engine also carry InitialDesc, which MellarelClient sends in place
 * of Description when it is not null.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace mellarel.WS
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0F8930B6-0C6C-451D-BB8B-15E6BEFB29C5")]
    public interface IMotorVehicle
    {
        string Description { get; }

        string Year { get; set; }
        Make Make { get; set; }
        Model Model { get; set; }
        SubModel SubModel { get; }
        Engine Engine { get; set; }
        Country Country { get; set; }
        /// <summary>
        /// Read-only to COM clients, though MellarelClient assigns Vin on the MotorVehicle class
        /// itself.
        /// </summary>
        string Vin { get; }

        /// <summary>
        /// XsltUtils.RunTransform passes this to every stylesheet as paramBaseVehicleId, and each
        /// VectorImageInfo receives it.
        /// </summary>
        string BaseVehicleId { get; }
       
        bool IsValid();
        MotorVehicle Duplicate();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("D7807988-DE61-4022-8E88-93AD8FB393FC")]
    public interface IModel
    {
        string Id { get; }
        string Description { get; }
        string InitialDesc { get; }
        SubModel[] SubModels { get; }
        void SetSelectedSubModel(int index);
        SubModel GetSelectedSubModel();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("8B638D16-C205-455F-AA61-0C870CBEDC91")]
    public interface ISubModel
    {
        string Id { get; }
        string Description { get; }
        
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("5AEF0C29-5C71-489A-9BA1-F3E96F59BCFB")]
    public interface IMake
    {
        string Id { get; }
        string Description { get; }
        string InitialDesc { get; }

    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("2608EC8A-7A9E-41BE-8BCD-E45C5E9D9696")]
    public interface IEngine
    {
        string Id { get; }
        string Description { get; }
        string InitialDesc { get; }

    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("B3A4198E-EB0B-4369-8801-DBC23A319A2C")]
    public interface ICountry
    {
        string Id { get; }
        string Description { get; }
        string BaseVehicleId { get; }

    }
}
