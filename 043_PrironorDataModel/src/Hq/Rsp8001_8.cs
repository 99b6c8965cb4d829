/*
 * Wraps one string per entry, which defaults to empty.
 */
namespace Prironor.DataModel.Hq
{
    public class Rsp8001_8
    {
        public string chi_spelling;
        public Rsp8001_8()
        {
            this.chi_spelling = "";
        }
    }
}
