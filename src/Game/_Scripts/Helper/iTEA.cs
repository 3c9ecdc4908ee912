/// <summary>
/// Two string methods, Encrypt and Decrypt, each taking the data and a key.
/// </summary>
public interface iTEA
{
    string Encrypt(string Data, string Key);
    string Decrypt(string Data, string Key);
}
