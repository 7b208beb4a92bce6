/*
 * Data-contract enum of nine stages whose serialized text is fixed by each EnumMember Value, which
 * here equals the member name.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Asimov.Update
{
    [Serializable]
    [DataContract(Name = "ProgressStage")]
    public enum ProgressStage
    {
        /// <summary>
        /// Declared first, so it has underlying value zero and is the default of an unset
        /// ProgressStage.
        /// </summary>
        [EnumMember(Value = "NotStarted")]
        NotStarted,
        [EnumMember(Value = "CheckingUpdatingComponents")]
        CheckingUpdatingComponents,
        [EnumMember(Value = "Scanning")]
        Scanning,
        [EnumMember(Value = "CheckingForUpdates")]
        CheckingForUpdates,
        [EnumMember(Value = "Downloading")]
        Downloading,
        [EnumMember(Value = "ExtractingAdrCab")]
        ExtractingAdrCab,
        [EnumMember(Value = "ValidatingAdrCab")]
        ValidatingAdrCab,
        [EnumMember(Value = "CreatingSystemRestore")]
        CreatingSystemRestore,
        [EnumMember(Value = "Applying")]
        Applying
    }
}
