/*
 * Defines the enumerations that hold setting values for a binary data header: channel input
 * coupling, memory trigger settings, data type, sampling cycle, memory block size, record data
 * options and trigger sources. Most members carry an XmlEnum attribute, so XmlSerializer reads and
 * writes a fixed text such as "OFF" or "500μs" instead of the C# member name. Members without the
 * attribute are written under their own name. Only SamplingCycle sets numeric values explicitly;
 * the other enums number from zero in declaration order.
 */
using System;
using System.Xml.Serialization;

namespace BinaryDataHeader{
	//-----------------------------------------------------------------------
	// CH
	//-----------------------------------------------------------------------
	// 入力形態
	[Serializable]
	public enum Coupling{
		GND,
		DC,
		AC,
        STRAIN,
	}

	//-----------------------------------------------------------------------
	// MEMORY TRIGGER
	//-----------------------------------------------------------------------
	[Serializable]
	public enum MemoryTriggerMode{
		/// <summary>
		/// Only Off is renamed; OR and AND have no attribute, so they appear in XML exactly as
		/// written here.
		/// </summary>
		[XmlEnum(Name="OFF")]Off,
		OR,
		AND,
	}

	[Serializable]
	public enum TriggerLogicDetection{
		[XmlEnum(Name="BIT OR")]BitOr,
		[XmlEnum(Name="BIT AND")]BitAnd,
	}

	[Serializable]
	public enum BitPatternState{
		/// <summary>
		/// The XML text of Don is a single hyphen, not the member name.
		/// </summary>
		[XmlEnum(Name="-")]Don,
		/// <summary>
		/// High and Low are written as the single letters H and L, matching the one-character
		/// hyphen used for Don.
		/// </summary>
		[XmlEnum(Name="H")]High,
		[XmlEnum(Name="L")]Low,
	}


	//-----------------------------------------------------------------------
	// データの型
	//-----------------------------------------------------------------------
	[Serializable]
	public enum DataType{
		Analog,
		Integer,
		Logic,
	}
	

	//-----------------------------------------------------------------------
	// TIME
	//-----------------------------------------------------------------------
	[Serializable]
	public enum SamplingCycle{
        /// <summary>
        /// Values 0 to 25 run from the longest period to the shortest, so a larger value means
        /// faster sampling: 1ms is 12 and 1μs is 21. User and the external modes sit apart at 48
        /// and 63 to 65.
        /// </summary>
        [XmlEnum(Name="6s")] _6s = 0,
        [XmlEnum(Name = "3s")] _3s = 1,
        [XmlEnum(Name = "1.2s")] _1_2s = 2,
        [XmlEnum(Name="1s")] _1s = 3,
        [XmlEnum(Name="500ms")] _500ms = 4,
        [XmlEnum(Name="200ms")] _200ms = 5,
        [XmlEnum(Name="100ms")] _100ms = 6,
        [XmlEnum(Name="50ms")] _50ms = 7,
        [XmlEnum(Name="20ms")] _20ms = 8,
        [XmlEnum(Name="10ms")] _10ms = 9,
        [XmlEnum(Name="5ms")] _5ms = 10,
        [XmlEnum(Name="2ms")] _2ms = 11,
        [XmlEnum(Name="1ms")] _1ms = 12,
        [XmlEnum(Name="500μs")] _500us = 13,
        [XmlEnum(Name="200μs")] _200us = 14,
        [XmlEnum(Name="100μs")] _100us = 15,
        [XmlEnum(Name="50μs")] _50us = 16,
        [XmlEnum(Name="20μs")] _20us = 17,
        [XmlEnum(Name="10μs")] _10us = 18,
        [XmlEnum(Name="5μs")] _5us = 19,
        [XmlEnum(Name="2μs")] _2us = 20,
        [XmlEnum(Name="1μs")] _1us = 21,
        [XmlEnum(Name="500ns")] _500ns = 22,
        [XmlEnum(Name="200ns")] _200ns = 23,
        [XmlEnum(Name="100ns")] _100ns = 24,
        [XmlEnum(Name="50ns")] _50ns = 25,
        [XmlEnum(Name="USER")] User = 48,
        [XmlEnum(Name="EXT")] External = 63,
        /// <summary>
        /// External, ExternalSSD and ExternalPrint all map to the same XML text EXT, so only their
        /// numeric values set them apart.
        /// </summary>
        [XmlEnum(Name="EXT")] ExternalSSD = 64,
        [XmlEnum(Name = "EXT")] ExternalPrint = 65,
    }

    public enum MemoryBlockSamplePoints{
		/// <summary>
		/// No values are set, so members number from 0 along a 1-2-5 sequence: 2k is 0, 1M is 8 and
		/// 2G is 18.
		/// </summary>
		[XmlEnum(Name="2k")] _2k,
		[XmlEnum(Name="5k")] _5k,
		[XmlEnum(Name="10k")] _10k,
        [XmlEnum(Name="20k")] _20k,
		[XmlEnum(Name="50k")] _50k,
		[XmlEnum(Name="100k")] _100k,
        [XmlEnum(Name="200k")] _200k,
		[XmlEnum(Name="500k")] _500k,
		[XmlEnum(Name="1M")] _1M,
        [XmlEnum(Name="2M")] _2M,
		[XmlEnum(Name="5M")] _5M,
		[XmlEnum(Name="10M")] _10M,
        [XmlEnum(Name="20M")] _20M,
		[XmlEnum(Name="50M")] _50M,
		[XmlEnum(Name="100M")] _100M,
        [XmlEnum(Name="200M")] _200M,
		[XmlEnum(Name="500M")] _500M,
		[XmlEnum(Name="1G")] _1G,
        [XmlEnum(Name="2G")] _2G,
	}

	[Serializable]
	public enum TriggerAnalogDetection{
		[XmlEnum(Name="UP")]Up,
		[XmlEnum(Name="DOWN")]Down,
		/// <summary>
		/// The window modes use XML text that holds a space, which a member name cannot.
		/// </summary>
		[XmlEnum(Name="INTO WIN")]IntoWin,
		[XmlEnum(Name="OUT WIN")]OutWin,
	}



	//-----------------------------------------------------------------------
	// [RECORD DATA]
	//-----------------------------------------------------------------------
	public enum RecordDataType{
		[XmlEnum(Name="Normal")] Normal,
		/// <summary>
		/// NormalAndPP is written as P-P alone.
		/// </summary>
		[XmlEnum(Name="P-P")] NormalAndPP,
	}

	[Serializable]
	public enum RecordTimeWhen{
		AfterTrig,
		BeforeTrig,
	}

	[Serializable]
	public enum Speed_3Step{		
		HighSpeed,
		MediumSpeed,
		LowSpeed,
	}



	//-----------------------------------------------------------------------
	// [TRIGGER]
	//-----------------------------------------------------------------------
	[Serializable]
	public enum Trig{
		OFF,
		Start,
		Memory,
	}

	[Serializable]
	public enum InEx{
		/// <summary>
		/// The short member names are written in full, as Internal and External, in XML.
		/// </summary>
		[XmlEnum(Name="Internal")]Inter,
		[XmlEnum(Name="External")]Exter,
	}

	[Serializable]
	public enum OnOff{
		OFF,
		ON,
	}

	[Serializable]
	public enum OscExt2{
		OSC,
		EXT2,
	}

	[Serializable]
	public enum TrigExt1{
		TRIG,
		EXT1,
	}
}
