// Stands in for InControl: the active device has no button pressed and no direction unless the host sets them.
namespace InControl
{
	public static class InputManager
	{
		// The host may set the fields of this device, or put another device in its place.
		public static InputDevice ActiveDevice { get; set; } = new InputDevice();
	}

	public class InputDevice
	{
		public InputControl Action1 { get; } = new InputControl();
		public InputControl Action2 { get; } = new InputControl();
		public InputControl Action3 { get; } = new InputControl();
		public TwoAxisInputControl Direction { get; } = new TwoAxisInputControl();
	}

	public class InputControl
	{
		public bool IsPressed { get; set; }
		public bool WasPressed { get; set; }
		public bool WasReleased { get; set; }
	}

	public class TwoAxisInputControl
	{
		public float X { get; set; }
		public float Y { get; set; }
	}
}
