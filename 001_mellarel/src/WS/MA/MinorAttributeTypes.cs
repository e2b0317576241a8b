/*
 * Defines one MinorAttribute subclass per vehicle attribute type, each made up of constant
 * overrides and, for most, a rule for turning an info element into display text. MinorAttributes
 * builds one of these classes whenever its "Attributes" element holds a child named like that
 * class's _elementsName. It then uses Key to match an old attribute with its newer version and to
 * write the query parameters. Whatever these classes don't override falls back to the
 * MinorAttribute base class.
 */
using System;
using System.Xml.Linq;

namespace mellarel.WS.MA
{
    internal class AxleTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        /// <summary>
        /// Key is the parameter name in MinorAttributes.GetParams, so a chosen axle with Id "3"
        /// adds "&amp;AX=3". It must be unique across these classes, because Update and
        /// RequestUserClarification take the first attribute with a matching Key.
        /// </summary>
        internal override String Key { get { return "AX"; } }
        internal override String TypeDescription { get { return "Axle Type"; } }
        /// <summary>
        /// Overridden to true only for axle, body style, drive type and transmission; the other
        /// classes keep the base value.
        /// </summary>
        internal override Boolean CanTriggerConfigurationRefresh { get { return true; } }

        /// <summary>
        /// Must equal the key that MinorAttributes._types uses to build this class, here
        /// "AxleTypes".
        /// </summary>
        protected override String _elementsName { get { return "AxleTypes"; } }
        protected override String _infoElementsName { get { return "AxleTypeInfo"; } }
        protected override String _idElementName { get { return "AxleTypeID"; } }

        #endregion Properties/Instance Variables

        internal AxleTypeAttribute(XElement attributes)
            : base(attributes)
        {
        }
    }

    internal class BedTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        internal override String Key { get { return "BD"; } }
        internal override String TypeDescription { get { return "Bed Type"; } }

        protected override String _elementsName { get { return "BedTypes"; } }
        protected override String _infoElementsName { get { return "BedTypeInfo"; } }
        protected override String _idElementName { get { return "BedTypeID"; } }

        #endregion Properties/Instance  Variables
        internal BedTypeAttribute(XElement attributes)
            : base(attributes)
        {
        }

        /// <summary>
        /// Joins Type with both lengths; for example Type "Short", Length "72" and LengthMetric
        /// "183" give "Short: 72in / 183cm". All three child elements must be present, since
        /// Element returns null for a missing one and reading Value on null throws.
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Type").Value + ": " +
                   infoElement.Element("Length").Value + "in / " +
                   infoElement.Element("LengthMetric").Value + "cm";
        }
    }

    internal class BodyStyleAttribute : MinorAttribute
    {
        #region Properties/Instance  Variables

        internal override String Key { get { return "BS"; } }
        internal override String TypeDescription { get { return "Body Style"; } }
        internal override Boolean CanTriggerConfigurationRefresh { get { return true; } }

        protected override String _elementsName { get { return "BodyStyles"; } }
        protected override String _infoElementsName { get { return "BodyStyleInfo"; } }
        protected override String _idElementName { get { return "BodyStyleID"; } }

        #endregion Properties/Instance Variables

        internal BodyStyleAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Type "Sedan" with DoorCount "4" gives "Sedan - 4dr"; the unit "dr" is appended with no
        /// space.
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Type").Value + " - " + infoElement.Element("DoorCount").Value + "dr";
        }

    }

    internal class BrakeTypeAttribute : MinorAttribute
    {
        #region Properties/Instance  Variables

        internal override String Key { get { return "BR"; } }
        internal override String TypeDescription { get { return "Brake Type"; } }

        protected override String _elementsName { get { return "Brakes"; } }
        protected override String _infoElementsName { get { return "BrakeInfo"; } }
        protected override String _idElementName { get { return "BrakeID"; } }

        #endregion Properties/Instance Variables

        internal BrakeTypeAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Joins four children with ", " and puts "Front " and "Rear " before the last two. For
        /// example, ABS "4-Wheel", System "Hydraulic", FrontType "Disc" and RearType "Drum" give
        /// "4-Wheel, Hydraulic, Front Disc, Rear Drum".
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("ABS").Value + ", " +
                    infoElement.Element("System").Value + ", " +
                  "Front " + infoElement.Element("FrontType").Value + ", " +
                  "Rear " + infoElement.Element("RearType").Value;
        }
    }

    internal class DriveTypeAttribute : MinorAttribute
    {
        #region Properties/Instance  Variables

        internal override String Key { get { return "DT"; } }
        internal override String TypeDescription { get { return "Drive Type"; } }
        internal override Boolean CanTriggerConfigurationRefresh { get { return true; } }

        protected override String _elementsName { get { return "DriveTypes"; } }
        protected override String _infoElementsName { get { return "DriveTypeInfo"; } }
        protected override String _idElementName { get { return "DriveTypeID"; } }

        #endregion Properties/Instance  Variables

        internal DriveTypeAttribute(XElement attributes)
            : base(attributes)
        {
        }

        /// <summary>
        /// Uses only the Type child as the description, with no units or extra labels.
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Type").Value;
        }
    }

    internal class ManufacturerBodyCodeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        internal override String Key { get { return "MB"; } }
        internal override String TypeDescription { get { return "Manufacturer Body Code"; } }

        protected override String _elementsName { get { return "ManufacturerBodyCodes"; } }
        protected override String _infoElementsName { get { return "ManufacturerBodyCodeInfo"; } }
        protected override String _idElementName { get { return "ManufacturerBodyCodeID"; } }

        #endregion Properties/Instance Variables

        internal ManufacturerBodyCodeAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// The description is the raw Code value, with no label added.
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Code").Value;
        }
    }

    internal class SpringTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        internal override String Key { get { return "SP"; } }
        internal override String TypeDescription { get { return "Spring Type"; } }

        protected override String _elementsName { get { return "Springs"; } }
        protected override String _infoElementsName { get { return "SpringInfo"; } }
        protected override String _idElementName { get { return "SpringID"; } }

        #endregion Properties/Instance Variables

        internal SpringTypeAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Only the front and rear spring types are shown, labelled, for example "Front Leaf, Rear
        /// Coil".
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return "Front " + infoElement.Element("FrontType").Value + ", " +
                   "Rear " + infoElement.Element("RearType").Value;
        }
    }

    internal class SteeringTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        internal override String Key { get { return "ST"; } }
        internal override String TypeDescription { get { return "Steering Type"; } }

        /// <summary>
        /// Unlike the other types, this element name is not a plural, and it matches the "Steering"
        /// key in MinorAttributes._types exactly.
        /// </summary>
        protected override String _elementsName { get { return "Steering"; } }
        protected override String _infoElementsName { get { return "SteeringInfo"; } }
        protected override String _idElementName { get { return "SteeringID"; } }

        #endregion Properties/Instance Variables

        internal SteeringTypeAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Type "Rack and Pinion" with System "Power" gives "Rack and Pinion, Power".
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Type").Value + ", " + infoElement.Element("System").Value;
        }
    }

    internal class TransmissionTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        /// <summary>
        /// TypeDescription here is "Transmission" rather than a "... Type" label, although the
        /// class name ends in TypeAttribute.
        /// </summary>
        internal override String Key { get { return "TR"; } }
        internal override String TypeDescription { get { return "Transmission"; } }
        internal override Boolean CanTriggerConfigurationRefresh { get { return true; } }

        protected override String _elementsName { get { return "Transmissions"; } }
        protected override String _infoElementsName { get { return "TransmissionInfo"; } }
        protected override String _idElementName { get { return "TransmissionID"; } }

        #endregion Properties/Instance Variables

        internal TransmissionTypeAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Speeds comes first with " Speed " between it and ControlType, so "6" and "Automatic"
        /// give "6 Speed Automatic".
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("Speeds").Value + " Speed " + infoElement.Element("ControlType").Value;
        }
    }

    internal class WheelBaseAttribute : MinorAttribute
    {
        #region Properties/Instance Variables

        internal override String Key { get { return "WB"; } }
        internal override String TypeDescription { get { return "Wheel Base"; } }

        protected override String _elementsName { get { return "WheelBases"; } }
        protected override String _infoElementsName { get { return "WheelBaseInfo"; } }
        protected override String _idElementName { get { return "WheelBaseID"; } }

        #endregion Properties/Instance Variables

        internal WheelBaseAttribute(XElement attributes) : base(attributes) { }

        /// <summary>
        /// Uses the same "in / ... cm" layout as the bed length; WheelBase "110" and
        /// WheelBaseMetric "279" give "110in / 279cm".
        /// </summary>
        protected override String GetDescriptionFromInfoElement(XElement infoElement)
        {
            return infoElement.Element("WheelBase").Value + "in / " +
                   infoElement.Element("WheelBaseMetric").Value + "cm";
        }
    }
}
