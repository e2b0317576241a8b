/*
 * VehicleMgr finds vehicles through a WSClient, either by VIN or by a free-text description.
 * AutoNavigate runs both lookups at once with errors hidden, then chooses one result list and
 * reports which criterion it used and whether anything was found. The private lookups skip the
 * service call for blank or out-of-range input and return null in that case.
 */
namespace mellarel.WS
{
  using DotNetInterfaceUtilities;
  using System;
  using System.Linq;
  using System.Threading.Tasks;
  using log4net;

  /// <summary>
  /// Provides methods and utilities for managing vehicles.
  /// </summary>
  public class VehicleMgr
  {
    private static readonly log4net.ILog log =
      log4net.LogManager.GetLogger(typeof(VehicleMgr));

    private WSClient _wsClient;

    public VehicleMgr(WSClient wsClient)
    {
      this._wsClient = wsClient;
    }

    internal MotorVehicle[] AutoNavigate(string vin, string description, bool limitByEWT, out bool success, out string criteriaUsed)
    {
      success = true;

      // Get both VIN and Description vehicles concurrently:
      MotorVehicle[] vinVehicles = null;
      MotorVehicle[] descVehicles = null;
      // Parallel.Invoke returns only after both lookups finish. Each lambda writes only its own
      // variable, and both are read afterwards.
      Parallel.Invoke(() => {
        vinVehicles = GetVehiclesByVin(vin, limitByEWT, true);
      }, () => {
        descVehicles = GetVehiclesByTerm(description, limitByEWT, true);
      });

      // Choice order: with no VIN results the description list is used. Exactly one VIN result
      // wins; otherwise a single description result wins; otherwise the shorter list wins, with
      // ties going to description and an empty description list losing. For example, 3 VIN
      // vehicles and 5 description vehicles return the VIN list.
      if(vinVehicles == null || vinVehicles.Count() == 0)
      {
        if(descVehicles == null || descVehicles.Count() == 0)
        {
          success = false;
          criteriaUsed = "";
          // A failed search still returns an empty array rather than null, with success false and
          // empty criteria.
          return new MotorVehicle[0];
        }
        criteriaUsed = description;
        return descVehicles;
      }
      else if(vinVehicles.Count() == 1)
      {
        criteriaUsed = vin;
        return vinVehicles;
      }
      else
      {
        if(descVehicles != null && descVehicles.Count() == 1)
        {
          criteriaUsed = description;
          return descVehicles;
        }
        else
        {
          // This logic will return the shortest list, as the longest list is held by the faulty one
          if(descVehicles == null || descVehicles.Count() == 0 || vinVehicles.Count() < descVehicles.Count())
          {
            criteriaUsed = vin;
            return vinVehicles;
          }
          criteriaUsed = description;
          return descVehicles;
        }
      }
    }

    /// <summary>
    /// Gets a vehicle based on a description and returns an array of
    /// available vehicles.
    /// </summary>
    /// <param name="description">Vehicle Description</param>
    /// <param name="limitByEWT">whether or not to filter for EWT vehicles only</param>
    /// <returns>MotorVehicle array of available vehicles</returns>
    private MotorVehicle[] GetVehiclesByTerm(String description, bool limitByEWT, bool hideErrors = false)
    {
      try
      {
        if (!string.IsNullOrWhiteSpace(description))
        {
          return _wsClient.GetVehiclesByTerm(description, limitByEWT);
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message + ex.StackTrace);
        // With hideErrors true, the error is only logged and null is returned, so a failure looks
        // the same as a skipped search.
        if(!hideErrors)
          throw;
      }
      return null;
    }

    /// <summary>
    /// Gets a vehicle based on a Vin and returns an array of
    /// available vehicles.
    /// </summary>
    /// <param name="vin">Vehicle Identification Number</param>
    /// <param name="limitByEWT">whether or not to filter for EWT vehicles only</param>
    /// <returns></returns>
    private MotorVehicle[] GetVehiclesByVin(String vin, bool limitByEWT, bool hideErrors = false)
    {
      try
      {
        // VINs shorter than 3 or longer than 17 characters are not sent to the service and give
        // null.
        if (!string.IsNullOrWhiteSpace(vin) && vin.Length <= 17 && vin.Length >= 3)
        {
          return _wsClient.GetVehiclesByVin(vin, limitByEWT);
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message + ex.StackTrace);
        if(!hideErrors)
          throw;
      }
      return null;
    }
  }
}
