// Stands in for System.DirectoryServices.AccountManagement (Active Directory principals), which Mono does not ship.
// These machines are in no domain: a domain context cannot reach a server, as on a Windows machine outside a
// domain, and the other contexts hold no principals, so every lookup finds none.
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
	public enum ContextType
	{
		Machine,
		Domain,
		ApplicationDirectory
	}

	public enum IdentityType
	{
		SamAccountName,
		Name,
		UserPrincipalName,
		DistinguishedName,
		Sid,
		Guid
	}

	public class PrincipalException : Exception
	{
		public PrincipalException(string message) : base(message)
		{
		}
	}

	public class PrincipalServerDownException : PrincipalException
	{
		public PrincipalServerDownException(string message) : base(message)
		{
		}
	}

	public class PrincipalContext : IDisposable
	{
		public PrincipalContext(ContextType contextType) : this(contextType, null, null)
		{
		}

		public PrincipalContext(ContextType contextType, string name, string container)
		{
			if (contextType != ContextType.Machine)
				throw new PrincipalServerDownException("The server could not be contacted.");
			ContextType = contextType;
			Name = name ?? Environment.MachineName;
		}

		public ContextType ContextType { get; }
		public string Name { get; }

		public void Dispose()
		{
		}
	}

	public abstract class Principal
	{
		public string DisplayName { get; set; }
		public string UserPrincipalName { get; set; }
		public string SamAccountName { get; set; }
	}

	public abstract class AuthenticablePrincipal : Principal
	{
		public bool? Enabled { get; set; }
	}

	/// <summary>
	/// The only context that can be made here, the machine's, holds no directory users.
	/// </summary>
	public class UserPrincipal : AuthenticablePrincipal
	{
		public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue) => null;

		public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue) => null;
	}

	public class GroupPrincipal : Principal
	{
		public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue) => null;

		public IEnumerable<Principal> GetMembers(bool recursive) => Enumerable.Empty<Principal>();
	}
}
