using System.Collections.Generic;

namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// A task of an estimate: its name with the parts and labor it takes
    /// </summary>
    public interface IWinworksTask
    {
        string Name { get; }
        IList<IWinworksPart> Parts { get; }
        IList<IWinworksLaborItem> Labor { get; }
    }

    /// <summary>
    /// A part written to an ASC file
    /// </summary>
    public interface IWinworksPart
    {
        string Description { get; }
        string PartNumber { get; }
        decimal Cost { get; }
        decimal Qty { get; }
        decimal List { get; }
        string SuppID { get; }
        string PremiumID { get; }
        string Manufacturer { get; }
    }

    /// <summary>
    /// A labor item written to an ASC file
    /// </summary>
    public interface IWinworksLaborItem
    {
        string Name { get; }
        decimal Hours { get; }
    }
}
