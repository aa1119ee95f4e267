/*
 * Holds a tree of model data whose node kind is fixed at construction. A scalar carries one string
 * value, a list holds ordered child nodes, and an object maps names to child nodes. An object
 * keeps its attributes and properties in one dictionary, storing each attribute as a scalar child,
 * so GetAttribute and GetProperty read the same entries. VSDModelObjectPersistence walks these
 * nodes through ModelObjectType, ListItems, Properties and GetValue to write and read XML.
 */
using System;
using System.Collections.Generic;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel
{
    public class VSDModelObject
    {
        private String _value;
        private VSDModelObjectType _type;
        private Dictionary<String, VSDModelObject> _properties;
        private List<VSDModelObject> _listItems;

        //
        // types
        //
        public VSDModelObjectType ModelObjectType
        {
            get { return _type; }
        }

        /// <summary>
        /// Only a list gets an item list and only an object gets a dictionary; a scalar gets
        /// neither, which is why GetAttribute, GetProperty and GetListSize check for null before
        /// using them.
        /// </summary>
        public VSDModelObject(VSDModelObjectType iType)
        {
            _type = iType;
            if (iType == VSDModelObjectType.ListType)
            {
                _listItems = new List<VSDModelObject>();
            }
            else if (iType == VSDModelObjectType.ObjectType)
            {
                _properties = new Dictionary<string, VSDModelObject>();
            }
        }

        //
        // attributes
        //
        public void SetAttribute(String iName, String iValue)
        {
            if (iName == null || iName == "")
                return;

            _properties.Remove(iName);
            // The string is wrapped in a new scalar node, so a later GetProperty on the same name
            // returns that node and GetAttribute returns its value.
            VSDModelObject attr = new VSDModelObject(VSDModelObjectType.ScalarType);
            attr.SetValue(iValue);
            _properties[iName] = attr;
        }

        /// <summary>
        /// returns the value of the specified attribute. If the attribute is not found, returns null.
        /// </summary>
        /// <param name="iName"></param>
        /// <returns></returns>
        public String GetAttribute(String iName)
        {
            if (iName == null || iName == "")
                return null;
            if (_properties == null)
                return null;
            VSDModelObject attr;
            if (_properties.TryGetValue(iName, out attr))
            {
                // A name stored with SetProperty is found here too; the result is that node's own
                // string value.
                return attr.GetValue();
            }
            else
                return null;
        }

        //
        // properties
        //
        public void SetProperty(String iPropertyName, VSDModelObject iValue)
        {
            if (iPropertyName == null || iPropertyName == "")
                return;

            _properties.Remove(iPropertyName);
            _properties[iPropertyName] = iValue;
        }

        public VSDModelObject GetProperty(String iPropertyName)
        {
            if (iPropertyName == null || iPropertyName == "")
                return null;
            if (_properties == null)
                return null;

            VSDModelObject result;
            if (_properties.TryGetValue(iPropertyName, out result))
            {
                return result;
            }
            else
                return null;
        }

        public int GetListSize() 
        {
            if (_listItems == null)
                return 0;

            return _listItems.Count;
        }

        public Dictionary<String, VSDModelObject>.Enumerator Properties
        {
            get{return _properties.GetEnumerator ();}    
        }

        // Values
        public void SetValue(String iValue)
        {
            _value = iValue;
        }

        public String GetValue()
        {
            return _value;
        }
        public List<VSDModelObject> ListItems
        {
            get { return _listItems; }
        }
    }
}
