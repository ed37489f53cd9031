namespace ZenlaNia.Security
{
	/// <summary>
	/// How hard a password is to guess. Two sets of names are in use for the same four levels.
	/// </summary>
	public enum PasswordStrength
	{
		None = 0,
		VeryWeak = None,
		Poor = 1,
		Weak = Poor,
		Average = 2,
		Medium = Average,
		Good = 3,
		Strong = Good
	}
}
