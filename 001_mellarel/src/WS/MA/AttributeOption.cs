/*
 * Holds one option of a minor attribute as an id and a description, with a null description stored
 * as an empty string.
 */
using System;

namespace mellarel.WS.MA
{
    internal class AttributeOption
    {
        public String Id { get; private set; }
        public String Description { get; private set; }

        public AttributeOption(String id, String description)
        {
            Id = id;
            Description = description ?? "";
        }
    }
}
