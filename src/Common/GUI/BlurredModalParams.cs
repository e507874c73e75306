namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Parameters of a modal shown over the blurred menu background; it pauses what is behind it
	/// unless Pause is set to false.
	/// </summary>
	public class BlurredModalParams : ModalWindowParams
	{
	}
}
