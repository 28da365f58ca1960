/// <summary>
/// Pairs a string id with a byte array key, stored as given in public fields.
/// </summary>
public class KeyContainer
{
	public string id;
	public byte[] key;
	
	public KeyContainer(string id, byte[] key) {
		this.id = id;
		this.key = key;
	}
}
