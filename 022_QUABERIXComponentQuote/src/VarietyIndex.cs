/*
 * Defines the XML shape of a list of variety index entries and value-style equality for each
 * entry. VarietyIndexs holds the list, and each VarietyIndex carries ProdCode, MarketCode and
 * IsKline as attributes plus a VarietyList of VarietyItem elements. DeepClone copies an entry by
 * writing it to XML and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
	[Serializable]
	public class VarietyIndexs
	{
		private List<VarietyIndex> items;

		/// <summary>
		/// XmlElement on a list writes each entry as a repeated VarietyIndex element directly
		/// inside the parent, with no wrapping element.
		/// </summary>
		[XmlElement("VarietyIndex")]
		public List<VarietyIndex> Items
		{
			get
			{
				return items;
			}
			set
			{
				items = value;
			}
		}
	}
	[Serializable]
	public class VarietyIndex
	{
		private string prodCode;

		private string marketCode;

		private string isKline;

		private List<VarietyItem> varietyItems;

		[XmlAttribute("ProdCode")]
		public string ProdCode
		{
			get
			{
				return prodCode;
			}
			set
			{
				prodCode = value;
			}
		}

		[XmlAttribute("MarketCode")]
		public string MarketCode
		{
			get
			{
				return marketCode;
			}
			set
			{
				marketCode = value;
			}
		}

		[XmlAttribute("IsKline")]
		public string IsKline
		{
			get
			{
				return isKline;
			}
			set
			{
				isKline = value;
			}
		}

		[XmlArray("VarietyList")]
		[XmlArrayItem("VarietyItem")]
		public List<VarietyItem> VarietyItems
		{
			get
			{
				return varietyItems;
			}
			set
			{
				varietyItems = value;
			}
		}

		/// <summary>
		/// Only public read/write members reach the copy, and a new XmlSerializer is created on
		/// each call.
		/// </summary>
		public VarietyIndex DeepClone()
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(VarietyIndex));
				xmlSerializer.Serialize(memoryStream, this);
				memoryStream.Position = 0L;
				return xmlSerializer.Deserialize(memoryStream) as VarietyIndex;
			}
		}

		public override bool Equals(object obj)
		{
			VarietyIndex varietyIndex = obj as VarietyIndex;
			// This null test goes through the overloaded == operator, which calls
			// object.Equals(null, x) and returns false for a non-null argument without calling
			// back into this method.
			if (null == varietyIndex)
			{
				return false;
			}
			if (varietyIndex.ProdCode != ProdCode || varietyIndex.IsKline != IsKline || varietyIndex.MarketCode != MarketCode)
			{
				return false;
			}
			if (varietyIndex.VarietyItems == null && VarietyItems == null)
			{
				return true;
			}
			if (varietyIndex.VarietyItems == null || VarietyItems == null)
			{
				return false;
			}
			if (varietyIndex.VarietyItems.Count != VarietyItems.Count)
			{
				return false;
			}
			// Items are compared position by position on VarietyCode, MarketCode and VarietyName
			// only, so the same items in a different order make the entries unequal.
			for (int i = 0; i < VarietyItems.Count; i++)
			{
				if (VarietyItems[i].VarietyCode != varietyIndex.VarietyItems[i].VarietyCode || VarietyItems[i].MarketCode != varietyIndex.VarietyItems[i].MarketCode || VarietyItems[i].VarietyName != varietyIndex.VarietyItems[i].VarietyName)
				{
					return false;
				}
			}
			return true;
		}

		public static bool operator ==(VarietyIndex a, VarietyIndex b)
		{
			return object.Equals(a, b);
		}

		public static bool operator !=(VarietyIndex a, VarietyIndex b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return $"{ProdCode}{IsKline}";
		}

		/// <summary>
		/// The hash uses ProdCode and IsKline, which Equals requires to match, so equal entries
		/// always hash alike; for example, ProdCode "X" with IsKline "1" hashes the string "X1".
		/// </summary>
		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}
	}
}
