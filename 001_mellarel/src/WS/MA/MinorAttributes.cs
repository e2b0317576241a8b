using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace mellarel.WS.MA
{
    /// <summary>
    /// The minor attributes of a vehicle's configurations: one MinorAttribute for each attribute type
    /// that the configurations carry, with the options the user chose.
    /// </summary>
    internal class MinorAttributes
    {
        // each attribute type: the element that carries it and how its class is made
        private static readonly Dictionary<String, Func<XElement, MinorAttribute>> _types = new Dictionary<String, Func<XElement, MinorAttribute>>
        {
            { "AxleTypes", a => new AxleTypeAttribute(a) },
            { "BedTypes", a => new BedTypeAttribute(a) },
            { "BodyStyles", a => new BodyStyleAttribute(a) },
            { "Brakes", a => new BrakeTypeAttribute(a) },
            { "CabTypes", a => new CabTypeAttribute(a) },
            { "DriveTypes", a => new DriveTypeAttribute(a) },
            { "ManufacturerBodyCodes", a => new ManufacturerBodyCodeAttribute(a) },
            { "Springs", a => new SpringTypeAttribute(a) },
            { "Steering", a => new SteeringTypeAttribute(a) },
            { "Transmissions", a => new TransmissionTypeAttribute(a) },
            { "WheelBases", a => new WheelBaseAttribute(a) },
        };

        private readonly List<MinorAttribute> _attributes = new List<MinorAttribute>();

        internal MinorAttributes(String configurations)
        {
            XElement attributes = XDocument.Parse(configurations).Descendants("Attributes").FirstOrDefault();
            if (attributes == null)
                return;
            foreach (var type in _types.Where(t => attributes.Element(t.Key) != null))
                _attributes.Add(type.Value(attributes));
        }

        /// <summary>
        /// Takes the newer configurations: an attribute without a choice takes the new options, a new type is added
        /// </summary>
        internal void Update(MinorAttributes newAttributes)
        {
            foreach (var newAttribute in newAttributes._attributes)
            {
                var attribute = _attributes.FirstOrDefault(a => a.Key == newAttribute.Key);
                if (attribute != null)
                    attribute.Update(newAttribute);
                else
                    _attributes.Add(newAttribute);
            }
        }

        /// <summary>
        /// Asks the user to choose the attribute of the key; true when the configurations should be fetched again
        /// </summary>
        internal Boolean RequestUserClarification(String key)
        {
            var attribute = _attributes.FirstOrDefault(a => a.Key == key);
            return attribute != null && attribute.RequestClarification();
        }

        /// <summary>
        /// The query parameters of the chosen options, e.g. "&amp;CB=2&amp;TR=5"
        /// </summary>
        internal String GetParams()
        {
            return String.Concat(_attributes.Where(a => a.Id != "").Select(a => "&" + a.Key + "=" + a.Id));
        }
    }
}
