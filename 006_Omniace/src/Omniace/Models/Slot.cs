/*
 * Pairs a numbered slot with the module occupying it, recording insertion state and FPGA version
 * compatibility; the slot owns that module and disposes it with itself.
 */
using System;

namespace Omniace.Models {
	public class Slot : IDisposable {
		public enum SlotStatus { Uninserted, Inserted, NewInserted, NotSupportedID, NotSupportedVer }
		public enum FPGASupportStatus { Supported, MajorVerOld, MajorVerNew, MinorVerOld, MinorVerNew, RevisionOld, RevisionNew }

		public int                    No        { get; set; }
		public Modules.Module         Module    { get; set; }
		public SlotStatus             Status    { get; set; }
		public FPGASupportStatus FPGAStatus { get; set; }
		/// <summary>
		/// Not set by the constructor, so it starts false.
		/// </summary>
		public bool                   ConnectChannelCheckFlag { get; set; }

		public Slot(int no, Modules.Module module, SlotStatus status, FPGASupportStatus fpgaStatus) {
			No = no;
			Module = module;
			Status = status;
			FPGAStatus = fpgaStatus;
		}
		//--------------------- IDisposable -----------------------------
		public void Dispose() {
			// Module must be non-null here.
			Module.Dispose();
		}
	}
}
