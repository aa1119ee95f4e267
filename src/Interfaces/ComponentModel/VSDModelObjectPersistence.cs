/*
 * Converts a model object tree to and from an XML string. Serialize builds elements recursively
 * through GetElement, then XmlToString writes indented text with LF line ends; Deserialize parses
 * through StringToXml and rebuilds nodes recursively through GetModelObject. A list is tagged with
 * a Type attribute of List or ScalarList and an object has no Type attribute. A single-line scalar
 * entry becomes an XML attribute and a multi-line one becomes a child element holding CDATA. Both
 * directions pass text through NormalizeLineEndings, so no carriage return survives a round trip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using com.quavanex.alsavel.codegen.Infra.Tools;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel
{
    public class VSDModelObjectPersistence
    {
        /// <summary>
        /// returns an xml doc as a string using UTF8, line feeds on all attributes, and proper indentation
        /// </summary>
        /// <param name="iDocument"></param>
        /// <returns></returns>
        public static String XmlToString(XmlDocument iDocument)
        {
            StringBuilder newText = new StringBuilder();
            XmlWriterSettings wrSettings = new XmlWriterSettings();
            wrSettings.Encoding = Encoding.UTF8;
            wrSettings.OmitXmlDeclaration = true;
            wrSettings.Indent = true;
            wrSettings.NewLineChars = "\n";
            wrSettings.NewLineOnAttributes = true;
            // The declaration is omitted, so the output starts directly with the root element.
            XmlWriter wr = XmlWriter.Create(newText, wrSettings);
            iDocument.Save(wr);
            String newTextOut = newText.ToString();
            // A trailing LF ends the text, and the final pass strips any CR that the document's
            // own text content held.
            newTextOut += "\n";
            newTextOut = NormalizeLineEndings(newTextOut);
            return newTextOut;
        }


        /// <summary>
        /// converts a string to an xml doc, after removing carriage returns
        /// </summary>
        /// <param name="iText"></param>
        /// <returns></returns>
        public static XmlDocument StringToXml(string iText)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the text are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            iText = NormalizeLineEndings(iText);
            xmlDoc.LoadXml(iText);
            return xmlDoc;
        }

        /// <summary>
        /// serializes a model object to an xml string.
        /// </summary>
        /// <param name="iModelObject"></param>
        /// <returns></returns>
        public static String Serialize(VSDModelObject iModelObject)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The root element is always named AlsaVelCodeGen; reading ignores the root name.
            XmlElement docElt = GetElement(iModelObject, "AlsaVelCodeGen", xmlDoc);
            xmlDoc.AppendChild(docElt);
            return XmlToString(xmlDoc);
        }

        /// <summary>
        /// deserializes a model object from an xml string
        /// </summary>
        /// <param name="iText"></param>
        /// <returns></returns>
        public static VSDModelObject Deserialize(string iText)
        {
            XmlDocument xmlDoc = StringToXml(iText);
            // The root element is read like any other node, so its Type attribute decides whether
            // the result is a list or an object.
            return GetModelObject(xmlDoc.DocumentElement);
        }

        /// <summary>
        /// internal method to serialize a model object to an xmlelement
        /// </summary>
        /// <param name="iModelObject"></param>
        /// <param name="iNodeName"></param>
        /// <param name="iDocument"></param>
        /// <returns></returns>
        private static XmlElement GetElement(VSDModelObject iModelObject, String iNodeName, XmlDocument iDocument)
        {
            XmlElement elt = iDocument.CreateElement(iNodeName);

            // The first item chooses between two list forms. An empty list, or a list whose first
            // item is not a scalar, becomes Type List with one Item element per entry. A list
            // whose first item is a scalar becomes Type ScalarList with every item's value joined
            // into one Value attribute.
            if (iModelObject.ModelObjectType == VSDModelObjectType.ListType)
            {
                if (iModelObject.ListItems.Count == 0)
                {
                    elt.SetAttribute("Type", "List");
                }
                else if (iModelObject.ListItems[0].ModelObjectType == VSDModelObjectType.ScalarType)
                {
                    elt.SetAttribute("Type", "ScalarList");
                    // A ';' goes before every item but the first; for items a, b and c the
                    // attribute is a;b;c, and a null value adds nothing between its separators.
                    String value = "";
                    bool separator = false;
                    foreach (VSDModelObject obj in iModelObject.ListItems)
                    {
                        if (separator)
                            value += ";";
                        separator = true;
                        value += obj.GetValue(); 
                    }
                    elt.SetAttribute("Value", value);
                }
                else
                {
                    elt.SetAttribute("Type", "List");
                    foreach (VSDModelObject obj in iModelObject.ListItems)
                    {
                        XmlElement subElt = GetElement(obj, "Item", iDocument);
                        elt.AppendChild(subElt);
                    }
                }
            }
            else
            {
                // An object node's entries are written in dictionary enumeration order. Scalar
                // entries become XML attributes or CDATA child elements, and list or object
                // entries recurse with the entry name as the element name, so entry names must be
                // valid XML names.
                Dictionary<String, VSDModelObject>.Enumerator propertiesEnumerator = iModelObject.Properties;
                while (propertiesEnumerator.MoveNext())
                {
                    KeyValuePair<String, VSDModelObject> keyValue = propertiesEnumerator.Current;
                    String propertyName = keyValue.Key;
                    VSDModelObject modelObject = keyValue.Value;
                    if (modelObject.ModelObjectType == VSDModelObjectType.ScalarType)
                    {
                        String value = modelObject.GetValue();
                        // A null value is written as an empty string, so it reads back as an empty
                        // string rather than null.
                        if (value == null)
                           value = "";
                        if (value.Contains("\n"))
                        {
                            XmlElement valueElt = iDocument.CreateElement(propertyName);
                            // Multi-line values get one extra LF at the start and one at the end
                            // inside the CDATA, and GetModelObject strips exactly one of each on
                            // reading; a, LF, b is stored as LF, a, LF, b, LF and reads back as a,
                            // LF, b.
                            value = "\n" + value + "\n";
                            XmlCDataSection cData = iDocument.CreateCDataSection(value);
                            valueElt.AppendChild(cData);
                            elt.AppendChild(valueElt);
                        }
                        else
                        {
                            elt.SetAttribute(propertyName, value);
                        }
                    }
                    else
                    {
                        XmlElement subElt = GetElement(modelObject, propertyName, iDocument);
                        elt.AppendChild(subElt);
                    } 
                }
            }

            return elt;
        }

        /// <summary>
        /// internal method to deserialize a model object from an xmlelement
        /// </summary>
        /// <param name="iElement"></param>
        /// <returns></returns>
        private static VSDModelObject GetModelObject(XmlElement iElement)
        {
            VSDModelObject result = null;
            String type = "";
            // An element without a Type attribute, or with any value other than List or
            // ScalarList, is read as an object.
            if (iElement.HasAttribute("Type"))
            {
                type = iElement.GetAttribute("Type");
            }
            if (type == "List")
            {
                result = new VSDModelObject(VSDModelObjectType.ListType);
                // Only element children are taken as items, and their element names are not
                // checked, so any name is accepted, not just Item.
                foreach (XmlNode node in iElement.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        XmlElement elt = (XmlElement)node;
                        VSDModelObject subResult = GetModelObject(elt);
                        result.ListItems.Add(subResult);
                    }
                }
            }
            else if (type == "ScalarList")
            {
                result = new VSDModelObject(VSDModelObjectType.ListType);
                String value = iElement.GetAttribute("Value");
                // Split always returns at least one piece, so an empty Value yields one scalar
                // item holding an empty string; a Value of a;b;c adds three scalar items.
                String[] subvalues = value.Split(';');
                if (subvalues != null)
                {
                    foreach (String valuestr in subvalues)
                    {
                        VSDModelObject subResult = new VSDModelObject(VSDModelObjectType.ScalarType);
                        subResult.SetValue(valuestr);
                        result.ListItems.Add(subResult);
                    }
                }
            }
            else
            {
                result = new VSDModelObject(VSDModelObjectType.ObjectType);
                // <xxx><attribute /></xxx>
                foreach (XmlNode node in iElement.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        XmlElement elt = (XmlElement)node;
                        int childNodesCount = elt.ChildNodes.Count;
                        // A child element counts as a multi-line scalar only when its first child
                        // node is CDATA; any other child element, including an empty one, is read
                        // recursively as a nested node and stored with SetProperty.
                        if (childNodesCount > 0 && elt.ChildNodes[0].NodeType == XmlNodeType.CDATA) //this is an attribute
                        {
                            // The first loop finds the positions of the first and last CDATA
                            // nodes. The second loop uses them to trim one LF from the start of
                            // the first node and one from the end of the last. CDATA pieces in
                            // between are appended unchanged, and other node types are skipped.
                            int index = 0;
                            String value = "";
                            int prefixIndex = -1;
                            int suffixIndex = 0;
                            foreach (XmlNode cNode in elt.ChildNodes)
                                {
                                if (cNode.NodeType == XmlNodeType.CDATA)
                                {
                                   if (prefixIndex < 0)
                                        prefixIndex = index;
                                    suffixIndex = index;
                                    
                                }
                                index++;
                            }
                                index = 0;
                            foreach (XmlNode cNode in elt.ChildNodes)
                            {
                                if (cNode.NodeType == XmlNodeType.CDATA)
                                {
                                    String localValue = cNode.Value;
                                    int valuePrefixLength = 0;
                                    int valueSuffixLength = localValue.Length;
                                    if (valueSuffixLength > 0)
                                    {
                                        if (index == prefixIndex)
                                        {
                                            if (localValue[0] == '\n')
                                            {
                                                valuePrefixLength++;
                                                valueSuffixLength--;
                                            }
                                        }
                                        if (index == suffixIndex)
                                        {
                                            // When the first and last node is the same single LF,
                                            // the prefix step has already cut the length to zero,
                                            // so this check stops a second trim and Substring(1,
                                            // 0) gives an empty string.
                                            if (valueSuffixLength > 0 && localValue[localValue.Length - 1] == '\n')
                                                valueSuffixLength--;
                                        }
                                        localValue = localValue.Substring(valuePrefixLength, valueSuffixLength);
                                        value += localValue;
                                    }
                                }
                                index++;
                            }
                            result.SetAttribute(elt.Name, value);
                        }
                        else
                        {
                            VSDModelObject subResult = GetModelObject(elt);
                            result.SetProperty(elt.Name, subResult);
                        }
                    }
                }
                // XML attributes are applied after child elements, and SetAttribute replaces an
                // existing entry, so an attribute wins over a child element of the same name.
                foreach (XmlAttribute attr in iElement.Attributes)
                {
                    result.SetAttribute(attr.Name, attr.Value);
                }
            }
            return result;
        }

       /// <summary>
       /// removes every carriage return, so that line endings are LF only
       /// </summary>
        /// <param name="iText"></param>
        /// <returns></returns>
        private static String NormalizeLineEndings(String iText)
        {
            // Lone CR and CR LF pairs both lose the CR, so a, CR, LF, b becomes a, LF, b.
            StringBuilder result = new StringBuilder(iText.Length + 1);
            for (int i = 0; i < iText.Length; ++i)
            {
                char c = iText[i];
                // skip CR
                if (c == '\r') continue;
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
