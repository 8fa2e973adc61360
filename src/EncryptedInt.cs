/// <summary>
/// An int kept in memory and saved masked, so the saved text is not the plain number.
/// </summary>
public class EncryptedInt
{
	private const int Mask = 0x5A3C96E1;
	private int masked;

	public EncryptedInt(int value)
	{
		Value = value;
	}

	/// <summary>
	/// From the saved form given by EncryptedValue.
	/// </summary>
	public EncryptedInt(string encryptedValue)
	{
		masked = int.Parse(encryptedValue);
	}

	public int Value
	{
		get { return masked ^ Mask; }
		set { masked = value ^ Mask; }
	}

	public string EncryptedValue
	{
		get { return masked.ToString(); }
	}
}
