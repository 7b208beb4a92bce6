/*
 * Data-contract enum with one member, Xml, serialized under that name.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Asimov.Update
{
    [Serializable]
    [DataContract(Name = "LogFormat")]
    public enum LogFormat
    {
        [EnumMember(Value = "Xml")]
        Xml
    }
}
