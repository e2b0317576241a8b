using System.Collections.Generic;
using mellarel.WS;
using System.Xml.Linq;

namespace mellarel.Specifications
{
    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class CapacityGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public CapacityGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Capacity";
        }

        /// <summary>
        /// Constructor with all of the detail groupings
        /// </summary>
        /// <param name="specApps"></param>
        public CapacityGroup(List<XElement> specApps, WSClient wsClient, string xsltPath)
            : base(specApps, wsClient, xsltPath)
        {
            _specType = "Capacity Specifications";
        }

        #endregion Constructors
    }

    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class ComponentReplacementGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public ComponentReplacementGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Component Replacement";
        }

        #endregion Constructors

    }

    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class DiagramGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public DiagramGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Reference Diagrams";
        }

        #endregion Constructors

    }

    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class MeasurementGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public MeasurementGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Measurements";
        }

        #endregion Constructors

    }

    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class ResetRelearnGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public ResetRelearnGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Reset and Relearn";
        }

        #endregion Constructors
    }

    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class SequenceGroup : SpecificationGroup
    {
        #region Constructors

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public SequenceGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Sequences";
        }

        #endregion Constructors

    }
}
