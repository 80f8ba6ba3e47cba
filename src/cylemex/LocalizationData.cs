/*
 * Protocol-buffer contracts for localization and sensitive-name tables. Each row is keyed by a
 * required KEY string with optional text columns, and each array type wraps a list of rows as
 * field 1. Optional strings start empty and carry DefaultValue(""), so an absent field reads back
 * as an empty string. Each class keeps an IExtension slot that protobuf-net fills through the
 * Extensible helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace cylemex
{
    [Serializable, ProtoContract(Name = @"LOCAL_INFO")]
    public class LOCAL_INFO : IExtensible
    {
        private string _KEY;
        /// <summary>
        /// Tag 1 is marked required, but unlike the text columns it has no initializer, so a newly
        /// created row's KEY is null.
        /// </summary>
        [ProtoMember(1, IsRequired = true , Name = @"KEY", DataFormat = DataFormat.Default)]
        public string KEY
        {
            get { return _KEY; }
            set { _KEY = value; }
        }
        /// <summary>
        /// Starting empty matches DefaultValue(""), so a serialized row without CH_Simp reads back
        /// as an empty string, not null; EN behaves the same way.
        /// </summary>
        private string _CH_Simp = string.Empty;
        [ProtoMember(2, IsRequired = false , Name = @"CH_Simp", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CH_Simp
        {
            get { return _CH_Simp; }
            set { _CH_Simp = value; }
        }
        private string _EN = string.Empty;
        [ProtoMember(3, IsRequired = false , Name = @"EN", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string EN
        {
            get { return _EN; }
            set { _EN = value; }
        }
        /// <summary>
        /// Stays null until Extensible.GetExtensionObject creates the holder in this field, which
        /// happens when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
	[Serializable, ProtoContract(Name = @"LOCAL_INFO_ARRAY")]
    public class LOCAL_INFO_ARRAY : IExtensible
    {
        /// <summary>
        /// The list is getter-only and readonly, so deserialization fills this same instance and
        /// callers add rows rather than replacing the list.
        /// </summary>
        private readonly List<LOCAL_INFO> _items = new List<LOCAL_INFO>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<LOCAL_INFO> items
        {
            get { return _items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SENSITIVENAME_INFO")]
	public class SENSITIVENAME_INFO : IExtensible
	{
		/// <summary>
		/// The same keying rule applies here: tag 1 is required and starts null.
		/// </summary>
		private string _KEY;
		[ProtoMember(1, IsRequired = true , Name = @"KEY", DataFormat = DataFormat.Default)]
		public string KEY
		{
			get { return _KEY; }
			set { _KEY = value; }
		}
		/// <summary>
		/// Defaults to empty, like the localization columns, so a missing name reads as an empty
		/// string.
		/// </summary>
		private string _Sensitive_Name = string.Empty;
		[ProtoMember(2, IsRequired = false , Name = @"Sensitive_Name", DataFormat = DataFormat.Default), DefaultValue("")]
		public string Sensitive_Name
		{
			get { return _Sensitive_Name; }
			set { _Sensitive_Name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    [Serializable, ProtoContract(Name = @"SENSITIVENAME_INFO_ARRAY")]
    public class SENSITIVENAME_INFO_ARRAY : IExtensible
    {
        /// <summary>
        /// A readonly list filled in place, like LOCAL_INFO_ARRAY, holding the sensitive-name rows.
        /// </summary>
        private readonly List<SENSITIVENAME_INFO> _items = new List<SENSITIVENAME_INFO>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<SENSITIVENAME_INFO> items
        {
            get { return _items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
