/*
 * Defines the protobuf-net contract that carries a list of SoilderTeam entries and two CS_Kapai
 * lists. Each list is a repeated field whose items are written one by one under the same field
 * number, keeping their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol.logic
{
    [Serializable, ProtoContract(Name=@"ResRankTeamMessage")]
    public class ResRankTeamMessage : IExtensible
    {
        public ResRankTeamMessage() {}
        
        /// <summary>
        /// The three lists are never null and are empty when nothing is sent.
        /// </summary>
        private readonly System.Collections.Generic.List<SoilderTeam> _teamList = new System.Collections.Generic.List<SoilderTeam>();
        /// <summary>
        /// With no setter, protobuf-net reads by adding to the existing list, so deserializing into
        /// an instance that already holds items appends to them instead of replacing them.
        /// </summary>
        [ProtoMember(1, Name=@"teamList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<SoilderTeam> teamList
        {
            get { return _teamList; }
        }
        private readonly System.Collections.Generic.List<CS_Kapai> _kapais = new System.Collections.Generic.List<CS_Kapai>();
        [ProtoMember(2, Name=@"kapais", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<CS_Kapai> kapais
        {
            get { return _kapais; }
        }
        private readonly System.Collections.Generic.List<CS_Kapai> _kapais_enemy = new System.Collections.Generic.List<CS_Kapai>();
        [ProtoMember(3, Name=@"kapais_enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<CS_Kapai> kapais_enemy
        {
            get { return _kapais_enemy; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
