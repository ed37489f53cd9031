namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Result of comparing two teams of persons.
	/// </summary>
	public class PersonTeamsCompareResult
	{
		#region Constructors

		/// <summary>
		/// Plain holder; values are fixed after construction since the setters are private.
		/// </summary>
		public PersonTeamsCompareResult(PersonTeamsIdentity identity, PersonTeamGenderStructure genderStructure, int identicalPersonsCount)
		{
			Identity = identity;
			GenderStructure = genderStructure;
			IdenticalPersonsCount = identicalPersonsCount;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the identity of the compared teams.
		/// </summary>
		public PersonTeamsIdentity Identity { get; private set; }

		/// <summary>
		/// Gets the gender structure of the compared teams.
		/// </summary>
		public PersonTeamGenderStructure GenderStructure { get; private set; }

		/// <summary>
		/// Gets the number of identical persons.
		/// </summary>
		public int IdenticalPersonsCount { get; private set; }

		#endregion Properties
	}
}
