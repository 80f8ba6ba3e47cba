/*
 * Response bundling three repeated lists: rsts of SoilderTeam, and kapais and kapais_enemy of
 * CS_Kapai, under tags 14, 15 and 16. Each element is written as its own length-delimited entry,
 * so an empty list adds no bytes. All three lists are get-only and filled in place when decoding.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="ResFubenSoilderTeamMessage")]
    [Serializable]
    public class ResFubenSoilderTeamMessage : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<SoilderTeam> _rsts = new List<SoilderTeam>();
        private readonly List<CS_Kapai> _kapais = new List<CS_Kapai>();
        private readonly List<CS_Kapai> _kapais_enemy = new List<CS_Kapai>();

        /// <summary>
        /// 0x10 is field 16, the first number whose key needs two varint bytes: 16 shifted left 3
        /// with wire type 2 gives 130, written 0x82 0x01. That is one byte more per element than
        /// tags 14 and 15.
        /// </summary>
        [ProtoMember(0x10, Name="kapais_enemy", DataFormat=DataFormat.Default)]
        public List<CS_Kapai> kapais_enemy
        {
            get
            {
                return this._kapais_enemy;
            }
        }

        [ProtoMember(15, Name="kapais", DataFormat=DataFormat.Default)]
        public List<CS_Kapai> kapais
        {
            get
            {
                return this._kapais;
            }
        }

        [ProtoMember(14, Name="rsts", DataFormat=DataFormat.Default)]
        public List<SoilderTeam> rsts
        {
            get
            {
                return this._rsts;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
