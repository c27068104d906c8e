using Omniace.Modules;
namespace Omniace.ViewModels
{
	/// <summary>
	/// One choice for the low-pass filter list, pairing the value with its shown text.
	/// </summary>
	public class LowpassFilterRA30_102
	{
		// Correspond to the view
		public ModuleRA30_102Channel.RA30_102LowpassFilterEnum LowpassFilter { get; set; }
		// For Display
		public string LowpassFilterText { get; set; }
	}
}
