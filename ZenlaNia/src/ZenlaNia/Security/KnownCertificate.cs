namespace ZenlaNia.Security
{
	/// <summary>
	/// Certificates of the program's own services, looked up in the certificate stores of this computer by their subject.
	/// </summary>
	public enum KnownCertificate
	{
		BackOffice
	}
}
