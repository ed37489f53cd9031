namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// IGetTextUnits interface
	/// </summary>
	public interface IGetTextUnits
	{
		/// <summary>
		/// Gets the <see cref="TextUnitCollection"/> of an <see cref="IElement"/>.
		/// </summary>
		/// <param name="citation">The <see cref="Citation"/> the <see cref="IElement"/> belongs to</param>
		/// <param name="template">The <see cref="Template"/> of the <see cref="Citation"/></param>
		TextUnitCollection GetTextUnits(Citation citation, Template template);
	}
}
