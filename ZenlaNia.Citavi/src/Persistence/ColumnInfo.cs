using System.Diagnostics.CodeAnalysis;

namespace ZenlaNia.Citavi.Persistence
{
    internal class ColumnInfo
    {
        [SuppressMessage("Usage", "CA1822:Den Status als static markieren", Justification = "<Ausstehend>")]
        public int cid { set; get; }

        public string name { set; get; }

        [SuppressMessage("Usage", "CA1822:Den Status als static markieren", Justification = "<Ausstehend>")]
        public string type { set; get; }

        [SuppressMessage("Usage", "CA1822:Den Status als static markieren", Justification = "<Ausstehend>")]
        public int notnull { set; get; }

        [SuppressMessage("Usage", "CA1822:Den Status als static markieren", Justification = "<Ausstehend>")]
        public string dflt_value { set; get; }

        [SuppressMessage("Usage", "CA1822:Den Status als static markieren", Justification = "<Ausstehend>")]
        public int pk { set; get; }
    }
}
