/*
 * Holds one securities position as a bindable object, copied from an RspQryHold query response.
 * The seven quantity and price properties raise PropertyChanged when set, while the identity
 * fields (account, exchange, code, name, user, product type) are set silently. UpdateByHold later
 * refreshes only those seven values. PositionKey builds a composite identifier from the identity
 * fields and caches it.
 */
namespace Prironor.Plugin.Trade.Model
{
	using System.ComponentModel;
	using Prironor.DataModel.Common;
	using Prironor.DataModel.Rsponse;
	public class SecuPositionInfo : INotifyPropertyChanged
	{
		private UserBase userInfo;
		private string fundAccount;
		private string exchangeType;
		private string entrustCode;
		private string codeName;
		private int holdAmount;
		private int enableAmount;
		private double lastPrice;
		private double costPrice;
		private double marketValue;
		private double holdIncomeFloat;
		private double averagePrice;
		private char productType;
		/// <summary>
		/// Cache for PositionKey; it stays null until the getter first runs.
		/// </summary>
		private string positionKey;
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string info)
		{
			// Copying the delegate to a local first means a handler unsubscribing between the null
			// check and the call cannot leave a null to invoke.
			var propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		public SecuPositionInfo()
		{
		}
		/// <summary>
		/// Assigning through the properties raises change events, but no handler can be attached
		/// yet during construction, so nothing is notified.
		/// </summary>
		public SecuPositionInfo(RspQryHold hold)
		{
			this.UserInfo = hold.UserInfo;
			this.FundAccount = hold.FundAccount;
			this.ExchangeType = hold.ExchangeType;
			this.EntrustCode = hold.EntrustCode;
			this.CodeName = hold.CodeName;
			this.HoldAmount = hold.HoldAmount;
			this.EnableAmount = hold.EnableAmount;
			this.LastPrice = hold.LastPrice;
			this.CostPrice = hold.CostPrice;
			this.MarketValue = hold.MarketValue;
			this.HoldIncomeFloat = hold.HoldIncomeFloat;
			this.AveragePrice = hold.AveragePrice;
			this.ProductType = hold.ProductType;
		}
		public UserBase UserInfo
		{
			get { return this.userInfo; }
			set { this.userInfo = value; }
		}
		public string FundAccount
		{
			get { return this.fundAccount; }
			set { this.fundAccount = value; }
		}
		public string ExchangeType
		{
			get { return this.exchangeType; }
			set { this.exchangeType = value; }
		}
		public string EntrustCode
		{
			get { return this.entrustCode; }
			set { this.entrustCode = value; }
		}
		public string CodeName
		{
			get { return this.codeName; }
			set { this.codeName = value; }
		}
		public int HoldAmount
		{
			get { return this.holdAmount; }
			set
			{
				this.holdAmount = value;
				this.NotifyPropertyChanged("HoldAmount");
			}
		}
		public int EnableAmount
		{
			get { return this.enableAmount; }
			set
			{
				this.enableAmount = value;
				this.NotifyPropertyChanged("EnableAmount");
			}
		}
		public double LastPrice
		{
			get { return this.lastPrice; }
			set
			{
				this.lastPrice = value;
				this.NotifyPropertyChanged("LastPrice");
			}
		}
		public double CostPrice
		{
			get { return this.costPrice; }
			set
			{
				this.costPrice = value;
				this.NotifyPropertyChanged("CostPrice");
			}
		}
		public double MarketValue
		{
			get { return this.marketValue; }
			set
			{
				this.marketValue = value;
				this.NotifyPropertyChanged("MarketValue");
			}
		}
		public double HoldIncomeFloat
		{
			get { return this.holdIncomeFloat; }
			set
			{
				this.holdIncomeFloat = value;
				this.NotifyPropertyChanged("HoldIncomeFloat");
			}
		}
		public double AveragePrice
		{
			get { return this.averagePrice; }
			set
			{
				this.averagePrice = value;
				this.NotifyPropertyChanged("AveragePrice");
			}
		}
		public char ProductType
		{
			get { return this.productType; }
			set { this.productType = value; }
		}
		/// <summary>
		/// Copies only the seven notifying values, each raising its own event. The identity fields
		/// are left alone, so a PositionKey already computed still matches them.
		/// </summary>
		public void UpdateByHold(RspQryHold hold)
		{
			this.AveragePrice = hold.AveragePrice;
			this.CostPrice = hold.CostPrice;
			this.EnableAmount = hold.EnableAmount;
			this.HoldAmount = hold.HoldAmount;
			this.HoldIncomeFloat = hold.HoldIncomeFloat;
			this.LastPrice = hold.LastPrice;
			this.MarketValue = hold.MarketValue;
		}
		public string PositionKey
		{
			// The key is built on first read and then reused. The format always contains
			// underscores, so it is never whitespace again, and later changes to ExchangeType,
			// EntrustCode or FundAccount are not reflected.
			get
			{
				if (string.IsNullOrWhiteSpace(this.positionKey))
				{
					// For example, ExchangeType "1", EntrustCode "600000" and a null FundAccount
					// give "1_600000_". A null ExchangeType or EntrustCode also formats as empty.
					this.positionKey = string.Format("{0}_{1}_{2}", this.ExchangeType, this.EntrustCode, this.FundAccount ?? string.Empty);
				}
				return this.positionKey;
			}
		}
	}
}
