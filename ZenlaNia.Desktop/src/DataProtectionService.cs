using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenlaNia;

public class DataProtectionService : IDataProtectionService
{
    #region Fields
    /// <summary>
    /// This entropy is mixed into every current-user protect and unprotect, so changing it makes
    /// all previously stored cipher text unreadable.
    /// </summary>
    internal static byte[] Entropy { get; } = Encoding.UTF8.GetBytes("ENTROPY_PLACEHOLDER");
    #endregion

    #region IDataProtectionService.ProtectForSameProcess implementation
    /// <summary>
    /// The memory protection is transient and can be easily read back by anyone running in the same process.
    /// Multiple protects of the same data returns the same cypher text.
    /// Only suitable for protecting secret data in memory of a single process (ie. decryption key of an encrypted file).
    /// However, we used it as an alternative to DPAPI because DPAPI does randomize each invocation and cannot be computed 
    /// by knowing the original piece of text (good for storing secrets but bad for storing passwords etc. that need to be transportable/useable somewhere else).
    /// </summary>
    /// <see cref="ProtectedMemory"/>
    public byte[] ProtectForSameProcess(string value) => this.Protect(value, MemoryProtectionScope.SameProcess);

    private byte[] Protect(string value, MemoryProtectionScope scope)
    {
        var buffer = Encoding.UTF8.GetBytes(value);
        // ProtectedMemory only accepts buffers whose length is a multiple of 16 bytes, so the
        // UTF-8 bytes are zero-padded first.
        var paddedBuffer = PadToMultiplesOf16(buffer);
        ProtectedMemory.Protect(paddedBuffer, scope);

        return paddedBuffer;
    }
    #endregion

    #region IDataProtectionService.ProtectForCurrentUser implementation
    /// <summary>
    /// The encryption has some randomness, therefore two Encrypt calls with the same parameters generate different cyphertexts.
    /// This method uses os level encryption for the current user and will fail if called from ie. a ASP.NET service.
    /// This method encrypts using a user specific key.
    /// CurrentUser scope allows applications running under the same user profile to decrypt the data.
    /// </summary>
    /// <see cref="ProtectedData.Protect"/>
    /// <see cref="T:System.Security.Cryptography.DataProtectionScope"/>
    public byte[] ProtectForCurrentUser(string value) => this.Protect(value, DataProtectionScope.CurrentUser);

    private byte[] Protect(string value, DataProtectionScope scope)
    {
        var cypherText = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), Entropy, scope);

        return cypherText;
    }
    #endregion

    #region PadToMultiplesOf16
    /// <summary>
    /// Rounds up to the next multiple of 16 with at least one block: 0 or 16 bytes give 16, 17
    /// bytes give 32.
    /// </summary>
    private byte[] PadToMultiplesOf16(byte[] array)
    {
        var factor = 1;
        while (factor * 16 < array.Length)
        {
            factor++;
        }

        var paddedArray = new byte[factor * 16];
        array.CopyTo(paddedArray, 0);

        return paddedArray;
    }
    #endregion

    #region IDataProtectionService.UnprotectForSameProcess implementation

    /// <summary>
    /// The memory protection is transient and can be easily read back by anyone running in the same process.
    /// </summary>
    /// <see cref="ProtectedMemory"/>
    public string UnprotectForSameProcess(byte[] data) => this.Unprotect(data, MemoryProtectionScope.SameProcess);
    private string Unprotect(byte[] data, MemoryProtectionScope scope)
    {
        // ProtectedMemory decrypts in place, so a copy keeps the caller's cipher text intact.
        var cloned = (byte[])data.Clone();
        ProtectedMemory.Unprotect(cloned, scope);
        var value = Encoding.UTF8.GetString(cloned);
        // Strips the zero bytes added as padding; a value that itself ended in NUL characters
        // loses them too.
        value = value.TrimEnd((char)0);

        return value;
    }
    #endregion

    #region IDataProtectionService.UnprotectForCurrentUser implementation

    /// <summary>
    /// CurrentUser scope allows applications running under the same user profile to decrypt the data.
    /// </summary>
    public string UnprotectForCurrentUser(byte[] data) => this.Unprotect(data, DataProtectionScope.CurrentUser);
    private string Unprotect(byte[] data, DataProtectionScope scope)
    {
        // Must use the same entropy and scope as the protect call, otherwise decryption throws.
        var value = Encoding.UTF8.GetString(ProtectedData.Unprotect(data, Entropy, scope));

        return value;
    }
    #endregion
}
