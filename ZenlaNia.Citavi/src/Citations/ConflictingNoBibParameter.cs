/*
 * Exposes the NoBib flag and the Reference of a wrapped BibliographyCitation. Reads and writes go
 * straight to that citation, so changes appear there at once; a null citation makes every access
 * throw.
 */
namespace ZenlaNia.Citavi.Citations
{
    public class ConflictingNoBibParameter
    {
         private BibliographyCitation _bibliographyCitation;

        public ConflictingNoBibParameter(BibliographyCitation bibliographyCitation)
        {
            _bibliographyCitation = bibliographyCitation;
        }

        public bool? NoBib
        {
            get
            {
                return _bibliographyCitation.NoBib;
            }
            set
            {
                _bibliographyCitation.NoBib = value;
            }
        }

        public Reference Reference
        {
            get { return _bibliographyCitation.Reference; }
        }
    }
}
