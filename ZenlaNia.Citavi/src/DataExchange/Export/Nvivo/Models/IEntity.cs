namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    /// <summary>
    /// Marks a row type of the NVivo project tables. The repository writes every public property
    /// of the row into the table named like the type, so the marker itself declares none.
    /// </summary>
    public interface IEntity
    {
    }
}
