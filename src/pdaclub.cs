namespace powernartyvga
{
    public class pdaclub : narty
    {
        public pdaclub() : base("PdaClub.pl", "www.pdaclub.pl")
        {
        }
    }
}
