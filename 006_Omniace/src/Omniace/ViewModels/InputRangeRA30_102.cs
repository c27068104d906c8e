using Omniace.Modules;
namespace Omniace.ViewModels
{
	/// <summary>
	/// One choice for the input range list, pairing the value with its shown text.
	/// </summary>
	public class InputRangeRA30_102
	{
		// Correspond to the view
		public ModuleRA30_102Channel.RA30_102InputRangeEnum InputRange { get; set; }
		// For Display
		public string InputRangeText { get; set; }
	}
}
