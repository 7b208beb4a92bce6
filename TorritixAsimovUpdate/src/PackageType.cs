/*
 * Data-contract enum with two members, Plain and Zipped, each serialized by its own name.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Asimov.Update
{
    [Serializable]
    [DataContract(Name = "PackageType")]
    public enum PackageType
    {
        [EnumMember(Value = "Plain")]
        Plain,
        [EnumMember(Value = "Zipped")]
        Zipped
    }
}
