/// <summary>
/// Securing float numbers by simple mathametical calculation
/// </summary>
public class SecureFloat
{
    public static float Zero { get { return Encrypt(0); } }

    /// <summary>
    /// Encrypt and Decrypt are exact inverses: 10 encodes to 377, and (377 - 397) / -2 gives 10
    /// back.
    /// </summary>
    public static float Encrypt(float original)
    {
        return -2 * original + 397;
    }

    public static float Decrypt(float encryptedValue)
    {
        return (encryptedValue - 397) / -2;
    }
}
