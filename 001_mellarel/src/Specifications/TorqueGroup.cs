using System;
using System.Collections.Generic;
using System.Linq;
using mellarel.WS;

namespace mellarel.Specifications
{
    internal class TorqueGroup : SpecificationGroup
    {
        public TorqueGroup(List<string> details, WSClient wsClient, string xsltPath)
            : base(details, wsClient, xsltPath)
        {
            _specType = "Turning Torques"; // inherited from parent class SpecificationGroup.  This is different than detail.Type
        }  
    }
}
