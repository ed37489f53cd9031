/*
 * Contract pairing two ways of turning a string into bytes with their reverses.
 */
namespace ZenlaNia;

public interface IDataProtectionService
{
    byte[] ProtectForSameProcess(string value);
    byte[] ProtectForCurrentUser(string value);
    string UnprotectForSameProcess(byte[] data);
    string UnprotectForCurrentUser(byte[] data);
}
