/*
 * Pairs one option expiration with the list of strike-and-volatility points drawn for it; the view
 * model builds one of these per expiry to form the 3D surface.
 */
using System.Collections.Generic;
using CommonDataInterfaceCenter;
using Quote.DataAccessCenter.CommonTypes.FutureOptionTypes;
using Quote.DataAccessCenter.CommonTypes.GeneralOptionTypes;


using CSRedis;
using RedisDBAccess.RedisCRUD;
using Newtonsoft.Json;


namespace OptionsVolatilityIndex
{
    public class Option3DModel
    {
        public HSQCOptionExpiration OptionExpiration { get; set; }

        public List<OptionTCode> OptionCodes { get; set; }
    }
}
