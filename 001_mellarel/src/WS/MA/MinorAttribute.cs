using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace mellarel.WS.MA
{
    internal class MinorAttribute
    {
        private static readonly log4net.ILog log = Logger.GetLog(typeof(MinorAttribute));

        // The value used to represent no selection has been made.
        private const Int32 UNSELECTED = -1;

        #region Properties/Instance Variables

        // This is the index for the _options list of the currently selected option.
        protected Int32 _selectedIndex = UNSELECTED;

        // This list holds all possible options for the minor attribute type. If there is only one possible option then this
        // minor attribute's _selectedIndex will be 0.
        protected List<AttributeOption> _options;

        // These values are used for retrieving the options information from the xml object passed in to the constructor.
        // Each value should simply match the associated XML element string.
        internal virtual String Key { get { return ""; } }
        internal virtual String TypeDescription { get { return ""; } }
        // If a change to a minor attribute will mean a new configuration should be retrieved from the server
        // then this value should be set to true and the consuming app can trigger that behavior.
        internal virtual Boolean CanTriggerConfigurationRefresh { get { return false;  } }
        protected virtual String _elementsName { get { return ""; } }
        protected virtual String _infoElementsName { get { return ""; } }
        protected virtual String _idElementName { get { return ""; } }
        // This method returns the Id of the item the user selected
        internal String Id
        {
            get
            {
                if (_options == null || _selectedIndex == UNSELECTED || _selectedIndex >= _options.Count)
                {
                    return "";
                }
                else
                {
                    return _options[_selectedIndex].Id;
                }
            }
        }

        // This method returns the description of the item the user selected
        internal String Description
        {
            get
            {
                if (_options == null || _selectedIndex == UNSELECTED || _selectedIndex >= _options.Count)
                {
                    return "";
                }
                else
                {
                    return _options[_selectedIndex].Description;
                }
            }
        }

        #endregion Properties/Instance Variables

        internal MinorAttribute(XElement attributes)
        {
            //Supported classes: AxleType, BodyStyle, CabType, DriveType, ManufacturerBodyCode, BedType
            // Step 1: Find desired element in Minor Attributes xml string
            XElement rootElement = attributes.Element(_elementsName);
            var infoElements = rootElement.Elements(_infoElementsName);

            // Step 2: Create list of options for user to choose between, if necessary
            if (infoElements.Count() > 0)
            {
                _options = new List<AttributeOption>();
                foreach (var info in infoElements)
                {
                    String id = info.Element(_idElementName).Value;
                    String desc = GetDescriptionFromInfoElement(info);
                    AttributeOption option = new AttributeOption(id, desc);
                    _options.Add(option);
                }
                if (_options.Count() == 1)
                {
                    _selectedIndex = 0;
                }
            }
            else
            {
                if (rootElement.HasElements)
                {
                    String err = "In CheckAttribute, found parent element [" + _elementsName +
                                 "] with unexpected elements: " + rootElement.ToString();
                    log.Error(err);
                    throw new Exception(err);
                }
            }
        }

        internal virtual String LongDescription()
        {
            String desc = Description;
            if (desc.Contains("N/R"))
            {
                return "";
            }
            return Description;
        }

        // This method initiates the user interfaces needed if this particular minor attribute needs clarification.
        // If this function returns true then a refresh of the configuration should take place.
        internal Boolean RequestClarification()
        {
            if (_options == null || _options.Count == 0)
            {
                throw new Exception("No options found for clarification request.");
            }
            if (_selectedIndex >= 0)
            {
                //Choice already made, nothing to request.
                return false;
            }
            if(_options.Count == 1)
            {
                _selectedIndex = 0;
                return false;
            }

            using (MinorAttrClarificationForm form = new MinorAttrClarificationForm(_options, TypeDescription))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _selectedIndex = form.SelectedIndex;
                    return CanTriggerConfigurationRefresh;
                }
            }

            return false;
        }

        // This function can be used by the calling app to programatically select the appropriate option from
        // the list of available options.
        internal void SelectOptionWithId(String id)
        {
            if (_options == null || _options.Count == 0)
            {
                throw new Exception("Attempt to select Minor Attribute option in empty option list.");
            }
            
            if (_options.Where(o => o.Id == id).Count() == 1)
            {
                _selectedIndex = _options.IndexOf(_options.First(o => o.Id == id));
            }
            else if (_options.Where(o => o.Id == id).Count() == 0)
            {
                throw new Exception("Attempt to select unknown Minor Attribute option.");
            }
            else if (_options.Where(o => o.Id == id).Count() > 1)
            {
                throw new Exception("Multiple matching Minor Attribute options found.");
            }
        }
        
        // This function contains code unique to a particular minor attribute for constructing a text description of the
        // minor attribute from the xml object.
        protected virtual String GetDescriptionFromInfoElement(XElement infoElement) { return ""; }

        // This method should be used to update this minor attribute with a new set of data when obtaining a more refined
        // configuration after the vehicle has been selected.  This method may not be applicable to specific minor attributes.
        internal void Update(MinorAttribute newInfo)
        {
            if (newInfo._options != null)
            {
                if (_options == null || _selectedIndex == UNSELECTED)
                {
                    _options = newInfo._options;
                    _selectedIndex = newInfo._selectedIndex;
                }
            }
        }
    }



    //There might be more than one available option if the cab type code could not be determined from the information provided
    //This is different from other Minor Attributes as the vehicle needs to be refined after a user selects the correct option
    internal class CabTypeAttribute : MinorAttribute
    {
        #region Properties/Instance Variables
        
        internal override String Key { get { return "CB"; } }
        internal override String TypeDescription { get { return "Cab Type"; } }
        internal override Boolean CanTriggerConfigurationRefresh { get { return true; } }

        protected override String _elementsName { get { return "CabTypes"; } }
        protected override String _infoElementsName { get { return "CabTypeInfo"; } }
        protected override String _idElementName { get { return "CabTypeID"; } }

        #endregion Properties/Instance Variables

        internal CabTypeAttribute(XElement attributes) : base(attributes) { }

    }

}
