using System;
using System.Linq;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A built-in role of a team project account (<see cref="RoleEnum"/>). <see cref="Name"/> is the
	/// uniform (language-independent) name stored with the account; the localized name is for display.
	/// </summary>
	public sealed class TeamRole
	{
		#region Fields

		public static readonly TeamRole Reader = new TeamRole(RoleEnum.Reader);
		public static readonly TeamRole Author = new TeamRole(RoleEnum.Author);
		public static readonly TeamRole ProjectLeader = new TeamRole(RoleEnum.ProjectLeader);

		static readonly TeamRole[] BuiltInRoles = { Reader, Author, ProjectLeader };

		#endregion

		#region Constructors

		TeamRole(RoleEnum value)
		{
			Value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The uniform name: Reader, Author or ProjectLeader.
		/// </summary>
		public string Name => Value.ToString();

		public string NameLocalized
		{
			get
			{
				switch (Value)
				{
					case RoleEnum.Author:
						return Enums.BuiltInRole_Author;
					case RoleEnum.ProjectLeader:
						return Enums.BuiltInRole_ProjectLeader;
					default:
						return Enums.BuiltInRole_Reader;
				}
			}
		}

		public RoleEnum Value { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The role with the uniform name (ignoring case); null for an unknown name.
		/// </summary>
		public static TeamRole GetRoleByName(string name)
		{
			return BuiltInRoles.FirstOrDefault(role => role.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The localized name of the role with the uniform name; an unknown name is returned unchanged.
		/// </summary>
		public static string GetNameLocalizedFromUniformRoleName(string uniformRoleName)
		{
			return GetRoleByName(uniformRoleName)?.NameLocalized ?? uniformRoleName;
		}

		/// <summary>
		/// The uniform name of the role with the localized (or uniform) name; an unknown name is returned unchanged.
		/// </summary>
		public static string GetUniformRoleNameFromNameLocalized(string nameLocalized)
		{
			var role = BuiltInRoles.FirstOrDefault(item => item.NameLocalized.Equals(nameLocalized, StringComparison.OrdinalIgnoreCase)) ?? GetRoleByName(nameLocalized);
			return role?.Name ?? nameLocalized;
		}

		public override string ToString() => Name;

		#endregion
	}
}
