/*
 * One list entry for a product: codes, a name, a long last price and an int change rate, with
 * strings starting empty.
 */
namespace Prironor.DataModel.Hq
{
    public class Rsp8001_6
    {
        public string prod_code;
        public string prod_name;
        public string hq_type_code;
        public long last_px;
        public int px_change_rate;

        public Rsp8001_6()
        {
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
        }
    }
}
