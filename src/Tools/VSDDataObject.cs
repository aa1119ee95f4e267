/*
 * Pairs a type string with a data string and supports custom serialization of both through
 * ISerializable; the Tag object is kept in memory only.
 */
using System;
using System.Runtime.Serialization;

namespace com.quavanex.alsavel.codegen.Infra.Tools
{
	[Serializable]
    public class VSDDataObject : ISerializable
    {
        private string _type;
        private string _data;
        private object _tag;

        public string Type
        {
            get { return _type; }
        }

        public string Data
        {
            get { return _data; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Type and Data can only be set here and are read-only afterwards.
        /// </summary>
        public VSDDataObject(string iType, string iData)
        {
            _type = iType;
            _data = iData;
        }

        /// <summary>
        /// Runs on deserialization and reads back the two keys that GetObjectData writes; Tag is
        /// not stored, so it is null on the deserialized object.
        /// </summary>
        public VSDDataObject(SerializationInfo info, StreamingContext context)
        {
            _type = info.GetValue("VSDDataObjectType", typeof(string)) as string;
            _data = info.GetValue("VSDDataObjectData", typeof(string)) as string;
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VSDDataObjectType", _type, typeof(string));
            info.AddValue("VSDDataObjectData", _data, typeof(string));
        }
    }

}
