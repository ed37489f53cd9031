namespace ZenlaNia.Citavi.DataExchange
{
	class PolnishTranslator : TeXTranslator
	{
		#region  Methods

		internal override void Inititalize()
		{
			// Ogonek letters map to the TeX \k{} command with the base letter in braces.
			Dictionary1.Add('ą', @"\k{a}");
			Dictionary1.Add('Ą', @"\k{A}");
			Dictionary1.Add('ę', @"\k{e}");
			Dictionary1.Add('Ę', @"\k{E}");
			Dictionary1.Add('į', @"\k{i}");
			Dictionary1.Add('Į', @"\k{I}");
			Dictionary1.Add('Ǫ', @"\k{Q}");
			Dictionary1.Add('ǫ', @"\k{q}");
			Dictionary1.Add('Ų', @"\k{U}");
			Dictionary1.Add('ų', @"\k{u}");
			// Acute and dot-above letters use the accent commands \' and \. with no braces.
			Dictionary1.Add('Ć', @"\'C"); //c acute uppercase
			Dictionary1.Add('ć', @"\'c"); //c acute lowercase
			Dictionary1.Add('Ó', @"\'O"); //o acute uppercase
			Dictionary1.Add('ó', @"\'o"); //o acute lowercase
			Dictionary1.Add('Ś', @"\'S"); //s acute uppercase
			Dictionary1.Add('ś', @"\'s"); //s acute lowercase
			Dictionary1.Add('Ź', @"\'Z"); //z acute uppercase
			Dictionary1.Add('ź', @"\'z"); //z acute lowercase
			Dictionary1.Add('Ż', @"\.Z"); //z dot uppercase
			Dictionary1.Add('ż', @"\.z"); //z dot lowercase
		}
		#endregion
	}
}
