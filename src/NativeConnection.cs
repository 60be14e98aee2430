// The game's bridge to its Android (Java) side. No device runs here: nothing to connect, and the
// device has a camera, as PromptForPhoto's camera button expects.
public class NativeConnection
{
	public bool isConnected;

	public void initJavaConnection()
	{
		isConnected = true;
	}

	/// <summary>
	/// True when the device can take a photo. PromptForPhoto hides its camera button otherwise.
	/// </summary>
	public bool checkTheCamera()
	{
		return true;
	}
}
