/*
 * Holds one reply record of quote data for a single contract code and fills it from a T2 unpacker.
 * Parser reads each market value out of the unpacker by a key string from StringTable and writes
 * it through the matching property setter. After a call the object holds opening, last, high, low,
 * close and square prices, volume figures, an upper and a lower price limit, and numbered
 * price/amount pairs 2 to 5 on the buy and sale sides. RequestID, ErrorNo and ErrorInfo are the
 * only values Parser does not write, so they keep whatever was assigned to the object outside
 * Parser.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response {
	using System.Runtime.CompilerServices;
	using Prironor.Api.Ufx.T2Conn;
	using Prironor.Api.Ufx.Comm;
	
	/// <summary>
	/// Entrustment price and price limit
	/// </summary>
	public class Rsp8020022 : IApiRsp {
	
		/// <summary>
		/// Read and written only through RequestID; Parser never assigns it, so it keeps whatever
		/// value it was given.
		/// </summary>
		private int _requestId;
		/// <summary>
		/// The error number and text are also untouched by Parser and start as 0 and null until
		/// something sets them.
		/// </summary>
		private int _errorNo;
		private string _errorInfo;
		/// <summary>
		/// Date and time are kept as plain integers exactly as GetInt returns them, with no
		/// conversion to a date or time type.
		/// </summary>
		private int _initDate;
		private int _updateTime;
		/// <summary>
		/// Exchange and contract code are the only two string fields; Parser passes an empty string
		/// as the second argument when reading them, where every numeric read passes 0.
		/// </summary>
		private string _exchangeType;
		private string _futuCode;
		/// <summary>
		/// These four values come from the prior session; prices are doubles, while the amount
		/// sitting among them is an int.
		/// </summary>
		private double _preSquarePrice;
		private double _preClosePrice;
		private int _preBearAmount;
		private double _preDelta;
		/// <summary>
		/// The current session's open and last price; together with the high and low below they
		/// come from separate keys and are stored as read, never computed from each other.
		/// </summary>
		private double _futuOpenPrice;
		private double _futuLastPrice;
		/// <summary>
		/// The HighBuy and LowSell pairs carry no number, and the numbered pairs further down start
		/// at 2, so a new level added on either side needs its own field, property and Parser line.
		/// </summary>
		private double _highBuyPrice;
		private int _highBuyAmount;
		private double _lowSellPrice;
		private int _lowSellAmount;
		private double _futuHighPrice;
		private double _futuLowPrice;
		/// <summary>
		/// Upper and lower price limits, the "price limit" half of the class summary; nothing here
		/// checks that the upper value is above the lower one.
		/// </summary>
		private double _uplimitedPrice;
		private double _downlimitedPrice;
		/// <summary>
		/// Volume is an int and turnover a double, so the two are never mixed in one arithmetic
		/// step inside this class.
		/// </summary>
		private int _businessAmount;
		private int _bearAmount;
		private double _businessBalance;
		private double _futuClosePrice;
		/// <summary>
		/// Square price and current delta pair with PreSquarePrice and PreDelta above, giving a
		/// prior and a current value for each.
		/// </summary>
		private double _squarePrice;
		private double _currDelta;
		/// <summary>
		/// Buy pairs 2 to 5, each a double price followed by an int amount; the numbering must stay
		/// in step with the keys in Parser.
		/// </summary>
		private double _buyPrice2;
		private int _buyAmount2;
		private double _buyPrice3;
		private int _buyAmount3;
		private double _buyPrice4;
		private int _buyAmount4;
		private double _buyPrice5;
		private int _buyAmount5;
		/// <summary>
		/// Sale pairs 2 to 5, laid out the same way as the buy pairs with a double price and an int
		/// amount per level.
		/// </summary>
		private double _salePrice2;
		private int _saleAmount2;
		private double _salePrice3;
		private int _saleAmount3;
		private double _salePrice4;
		private int _saleAmount4;
		private double _salePrice5;
		private int _saleAmount5;
	
		/// <summary>
		/// Every accessor carries NoInlining, which keeps the JIT from inlining it, so each
		/// property read or write stays a real method call.
		/// </summary>
		public int RequestID {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _requestId = value; }
		}
		
		public int ErrorNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorNo = value; }
		}
		
		public string ErrorInfo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorInfo = value; }
		}
		
		/// <summary>
		/// Filling time
		/// </summary>
		public int InitDate {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _initDate; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _initDate = value; }
		}
		
		/// <summary>
		/// Update time
		/// </summary>
		public int UpdateTime {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _updateTime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _updateTime = value; }
		}
		
		/// <summary>
		/// Exchange market
		/// </summary>
		public string ExchangeType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _exchangeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _exchangeType = value; }
		}
		
		/// <summary>
		/// Trade code
		/// </summary>
		public string FutuCode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuCode = value; }
		}
		
		public double PreSquarePrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _preSquarePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _preSquarePrice = value; }
		}
		
		public double PreClosePrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _preClosePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _preClosePrice = value; }
		}
		
		public int PreBearAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _preBearAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _preBearAmount = value; }
		}
		
		public double PreDelta {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _preDelta; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _preDelta = value; }
		}
		
		public double FutuOpenPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuOpenPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuOpenPrice = value; }
		}
		
		public double FutuLastPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuLastPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuLastPrice = value; }
		}
		
		public double HighBuyPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _highBuyPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _highBuyPrice = value; }
		}
		
		public int HighBuyAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _highBuyAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _highBuyAmount = value; }
		}
		
		public double LowSellPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _lowSellPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _lowSellPrice = value; }
		}
		
		public int LowSellAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _lowSellAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _lowSellAmount = value; }
		}
		
		public double FutuHighPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuHighPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuHighPrice = value; }
		}
		
		public double FutuLowPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuLowPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuLowPrice = value; }
		}
		
		public double UplimitedPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _uplimitedPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _uplimitedPrice = value; }
		}
		
		public double DownlimitedPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _downlimitedPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _downlimitedPrice = value; }
		}
		
		public int BusinessAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _businessAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _businessAmount = value; }
		}
		
		public int BearAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _bearAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _bearAmount = value; }
		}
		
		public double BusinessBalance {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _businessBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _businessBalance = value; }
		}
		
		public double FutuClosePrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuClosePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuClosePrice = value; }
		}
		
		public double SquarePrice {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _squarePrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _squarePrice = value; }
		}
		
		public double CurrDelta {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _currDelta; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _currDelta = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public double BuyPrice2 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyPrice2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyPrice2 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public int BuyAmount2 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyAmount2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyAmount2 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public double BuyPrice3 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyPrice3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyPrice3 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public int BuyAmount3 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyAmount3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyAmount3 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public double BuyPrice4 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyPrice4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyPrice4 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public int BuyAmount4 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyAmount4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyAmount4 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public double BuyPrice5 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyPrice5; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyPrice5 = value; }
		}
		
		/// <summary>
		/// buying
		/// </summary>
		public int BuyAmount5 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _buyAmount5; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _buyAmount5 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public double SalePrice2 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _salePrice2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _salePrice2 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public int SaleAmount2 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saleAmount2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saleAmount2 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public double SalePrice3 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _salePrice3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _salePrice3 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public int SaleAmount3 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saleAmount3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saleAmount3 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public double SalePrice4 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _salePrice4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _salePrice4 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public int SaleAmount4 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saleAmount4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saleAmount4 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public double SalePrice5 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _salePrice5; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _salePrice5 = value; }
		}
		
		/// <summary>
		/// Selling
		/// </summary>
		public int SaleAmount5 {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saleAmount5; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saleAmount5 = value; }
		}
		
		/// <summary>
		/// Fills the 40 market fields in declaration order, each through its property setter, so
		/// any logic later placed in a setter runs here too; a throw from the unpacker midway
		/// leaves earlier fields already replaced and later ones still holding their old values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			// Each read names its field with a key string from StringTable.Get, and the Get method
			// chosen (GetInt, GetStr or GetDouble) must match the property's type or the code will
			// not compile.
			InitDate = unPacker.GetInt(StringTable.Get(884), 0);
			UpdateTime = unPacker.GetInt(StringTable.Get(6978), 0);
			// Both string reads pass "" rather than null as the second argument, so consumers see
			// an empty code instead of a null one for this pair.
			ExchangeType = unPacker.GetStr(StringTable.Get(1004), "");
			FutuCode = unPacker.GetStr(StringTable.Get(3234), "");
			// Prior-session values are read next, in the same order as their fields are declared.
			PreSquarePrice = unPacker.GetDouble(StringTable.Get(5962), 0);
			PreClosePrice = unPacker.GetDouble(StringTable.Get(6492), 0);
			PreBearAmount = unPacker.GetInt(StringTable.Get(6458), 0);
			PreDelta = unPacker.GetDouble(StringTable.Get(7434), 0);
			// Current-session open and last price follow the prior-session group.
			FutuOpenPrice = unPacker.GetDouble(StringTable.Get(6026), 0);
			FutuLastPrice = unPacker.GetDouble(StringTable.Get(6060), 0);
			// The unnumbered best buy and best sell price and amount are read here, apart from the
			// numbered pairs at the end.
			HighBuyPrice = unPacker.GetDouble(StringTable.Get(6094), 0);
			HighBuyAmount = unPacker.GetInt(StringTable.Get(6126), 0);
			LowSellPrice = unPacker.GetDouble(StringTable.Get(6196), 0);
			LowSellAmount = unPacker.GetInt(StringTable.Get(6228), 0);
			FutuHighPrice = unPacker.GetDouble(StringTable.Get(6300), 0);
			FutuLowPrice = unPacker.GetDouble(StringTable.Get(6334), 0);
			// Both price limits are read as doubles with a 0 second argument, so a limit of 0
			// cannot be told apart from one read as zero by this class alone.
			UplimitedPrice = unPacker.GetDouble(StringTable.Get(5890), 0);
			DownlimitedPrice = unPacker.GetDouble(StringTable.Get(5924), 0);
			// Volume uses GetInt and turnover uses GetDouble, matching the int and double types of
			// their fields.
			BusinessAmount = unPacker.GetInt(StringTable.Get(1312), 0);
			BearAmount = unPacker.GetInt(StringTable.Get(6432), 0);
			BusinessBalance = unPacker.GetDouble(StringTable.Get(1646), 0);
			FutuClosePrice = unPacker.GetDouble(StringTable.Get(6526), 0);
			// Square price and current delta finish the scalar fields before the depth pairs
			// begin.
			SquarePrice = unPacker.GetDouble(StringTable.Get(5998), 0);
			CurrDelta = unPacker.GetDouble(StringTable.Get(23344), 0);
			// Buy pairs 2 to 5 are read as price then amount for each level, with GetDouble for
			// prices and GetInt for amounts.
			BuyPrice2 = unPacker.GetDouble(StringTable.Get(6562), 0);
			BuyAmount2 = unPacker.GetInt(StringTable.Get(6586), 0);
			BuyPrice3 = unPacker.GetDouble(StringTable.Get(6612), 0);
			BuyAmount3 = unPacker.GetInt(StringTable.Get(6636), 0);
			BuyPrice4 = unPacker.GetDouble(StringTable.Get(6662), 0);
			BuyAmount4 = unPacker.GetInt(StringTable.Get(6686), 0);
			BuyPrice5 = unPacker.GetDouble(StringTable.Get(6712), 0);
			BuyAmount5 = unPacker.GetInt(StringTable.Get(6736), 0);
			// Sale pairs 2 to 5 follow the buy pairs in the same price-then-amount order for each
			// level.
			SalePrice2 = unPacker.GetDouble(StringTable.Get(6762), 0);
			SaleAmount2 = unPacker.GetInt(StringTable.Get(6788), 0);
			SalePrice3 = unPacker.GetDouble(StringTable.Get(6816), 0);
			SaleAmount3 = unPacker.GetInt(StringTable.Get(6842), 0);
			SalePrice4 = unPacker.GetDouble(StringTable.Get(6870), 0);
			SaleAmount4 = unPacker.GetInt(StringTable.Get(6896), 0);
			SalePrice5 = unPacker.GetDouble(StringTable.Get(6924), 0);
			// The last read; nothing after it checks or combines the values, so the object holds
			// exactly what the unpacker returned for each key.
			SaleAmount5 = unPacker.GetInt(StringTable.Get(6950), 0);
		}
	}
}
