/*
 * Response listing SoilderTeam entries as repeated field 1. The list is created with the object
 * and has no setter, so decoding adds into it, and a second merge into the same instance appends
 * rather than replaces.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="ResPlayerTeamMessage")]
    [Serializable]
    public class ResPlayerTeamMessage : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<SoilderTeam> _teamList = new List<SoilderTeam>();

        [ProtoMember(1, Name="teamList", DataFormat=DataFormat.Default)]
        public List<SoilderTeam> teamList
        {
            get
            {
                return this._teamList;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
