// Stand-in for the EncDec string decryption plug-in: it decodes nothing and gives an empty string.
public static class EncDec
{
	public static string Decrypt(string value, string key) { return string.Empty; }
}
