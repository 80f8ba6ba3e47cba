/*
 * Response pairing one SoilderTeam (tag 1) and one Treasury (tag 3) with a repeated list of
 * CS_Kapai (tag 2). Both nested messages default to null, and a null one is not written, so
 * readers must allow rst or treasury to come back null.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [ProtoContract(Name="ResTreasuryTeamMessage")]
    [Serializable]
    public class ResTreasuryTeamMessage : IExtensible
    {
        private SoilderTeam _rst;
        private Treasury _treasury;
        private IExtension extensionObject;
        private readonly List<CS_Kapai> _kapais = new List<CS_Kapai>();

        /// <summary>
        /// The DefaultValue cast to string only expresses null for a reference-typed member; a
        /// non-null SoilderTeam is serialized as a nested length-delimited message.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="rst", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public SoilderTeam rst
        {
            get
            {
                return this._rst;
            }
            set
            {
                this._rst = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="treasury", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public Treasury treasury
        {
            get
            {
                return this._treasury;
            }
            set
            {
                this._treasury = value;
            }
        }

        [ProtoMember(2, Name="kapais", DataFormat=DataFormat.Default)]
        public List<CS_Kapai> kapais
        {
            get
            {
                return this._kapais;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
