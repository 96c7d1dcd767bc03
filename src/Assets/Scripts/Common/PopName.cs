/// <summary>
/// Names for GMPop.Get; each must equal both its prefab and class name.
/// </summary>
public class PopName
{
	public const string PopAlert = "PopAlert";
	public const string PopQuit = "PopQuit";
	public const string PopUpdate = "PopUpdate";
	public const string PopUpdateClient = "PopUpdateClient";
}
