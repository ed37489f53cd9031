/*
 * Names OpenURL metadata keys such as author name parts, ISSN, ISBN, titles, volume, pages, date
 * and DOI. The enum is internal to its assembly, and its values follow declaration order.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    internal enum OpenUrlMetaTagType
    {
        Genre,
        Aulast,
        Aufirst,
        Auinit,
        Auinit1,
        Auinitm,
        Issn,
        Eissn,
        Coden,
        Isbn,
        Sici,
        Bici,
        Title,
        Atitle,
        Volume,
        Part,
        Issue,
        Spage,
        Stitle,
        Epage,
        Pages,
        Artnum,
        Date,
        Ssn,
        Quarter,
        jtitle,
        Doi,
        PMID,
        Applnumber,
        Applcc,
        Prioritydate
    };
}
