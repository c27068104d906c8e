using Omniace.Modules;
namespace Omniace.ViewModels
{
	/// <summary>
	/// One choice for the input list, pairing the value with its shown text.
	/// </summary>
	public class InputRA30_102
	{
		// Correspond to the view
		public ModuleRA30_102Channel.RA30_102InputEnum Input { get; set; }
		// For Display
		public string InputText { get; set; }
	}
}
