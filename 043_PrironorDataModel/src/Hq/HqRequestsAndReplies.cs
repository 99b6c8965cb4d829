/*
 * Defines request and reply records for numbered message kinds (4001–4005, 2001–2008 and 3001),
 * each a class of public fields with a public parameterless constructor and no other logic. A
 * top-level Req or Rsp class holds scalar fields plus lists of child classes suffixed _1, _2 and
 * _3, and those children may hold lists of their own, so a reply forms a tree such as Rsp2002 →
 * Rsp2002_1 → Rsp2002_2 → Rsp2002_3. Every constructor does nothing but set defaults: strings
 * become empty and each list is created empty, so code can add to lists or read strings on a fresh
 * instance without a null check. Rsp2003 is the one class whose string fields are left null.
 * Instances share no state, and no call order is needed beyond construction.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Resources;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Xml.Serialization;
namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// Of the 400x classes, only this one carries hq_level, a byte that ranges from 0 to 255. Both
    /// hq_level and sub_type stay 0 until they are assigned.
    /// </summary>
    public class Rsp4001
    {
        public byte hq_level;
        public List<Rsp4001_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4001()
        {
            // The list is created per instance, so two Rsp4001 objects never share items, and a
            // reply with no products holds an empty list rather than null.
            this.prod_grp = new List<Rsp4001_1>();
        }
    }
    /// <summary>
    /// Each item is a pair of codes plus its own error_no, which stays 0 until it is set. A single
    /// reply can therefore hold different error_no values across its items.
    /// </summary>
    public class Rsp4001_1
    {
        public string hq_type_code;
        public string prod_code;
        public uint error_no;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4001_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// Req4002 through Req4005 have the same shape: a sub_type plus a list of code pairs. They are
    /// separate types, so a field added to one of them does not appear in the others.
    /// </summary>
    public class Req4002
    {
        public List<Req4002_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4002()
        {
            // List<T> keeps insertion order and accepts duplicates. Nothing in this class removes
            // repeated code pairs.
            this.prod_grp = new List<Req4002_1>();
        }
    }
    /// <summary>
    /// Both codes start as empty strings, so an item added to prod_grp without setting them still
    /// holds two non-null strings.
    /// </summary>
    public class Req4002_1
    {
        public string hq_type_code;
        public string prod_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4002_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// This reply mirrors Req4002, but its items are Rsp4002_1, which add error_no.
    /// </summary>
    public class Rsp4002
    {
        public List<Rsp4002_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4002()
        {
            this.prod_grp = new List<Rsp4002_1>();
        }
    }
    /// <summary>
    /// Every field of Req4002_1 is here, plus error_no. Copying a request item into a reply item
    /// therefore means setting the two codes and deciding the error_no value.
    /// </summary>
    public class Rsp4002_1
    {
        public string hq_type_code;
        public string prod_code;
        public uint error_no;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4002_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// This class has the same layout as Req4002, but because it is a distinct type its instances
    /// cannot be placed in a Req4002 list.
    /// </summary>
    public class Req4003
    {
        public List<Req4003_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4003()
        {
            this.prod_grp = new List<Req4003_1>();
        }
    }
    public class Req4003_1
    {
        public string hq_type_code;
        public string prod_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4003_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// The reply list holds Rsp4003_1 items, each with its own error_no defaulting to 0.
    /// </summary>
    public class Rsp4003
    {
        public List<Rsp4003_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4003()
        {
            this.prod_grp = new List<Rsp4003_1>();
        }
    }
    public class Rsp4003_1
    {
        public string hq_type_code;
        public string prod_code;
        public uint error_no;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4003_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// This request has the same shape as Req4002 and Req4003: sub_type starts at 0 and prod_grp
    /// starts empty.
    /// </summary>
    public class Req4004
    {
        public List<Req4004_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4004()
        {
            this.prod_grp = new List<Req4004_1>();
        }
    }
    public class Req4004_1
    {
        public string hq_type_code;
        public string prod_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4004_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// The reply's prod_grp is created empty, so a reply with no items serializes or iterates as
    /// zero entries, not as null.
    /// </summary>
    public class Rsp4004
    {
        public List<Rsp4004_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4004()
        {
            this.prod_grp = new List<Rsp4004_1>();
        }
    }
    public class Rsp4004_1
    {
        public string hq_type_code;
        public string prod_code;
        public uint error_no;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4004_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// This request has the same shape as the other 400x requests. Its item type is Req4005_1.
    /// </summary>
    public class Req4005
    {
        public List<Req4005_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4005()
        {
            this.prod_grp = new List<Req4005_1>();
        }
    }
    public class Req4005_1
    {
        public string hq_type_code;
        public string prod_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req4005_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// The reply items are Rsp4005_1, which add a uint error_no to the code pair.
    /// </summary>
    public class Rsp4005
    {
        public List<Rsp4005_1> prod_grp;
        public uint sub_type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4005()
        {
            this.prod_grp = new List<Rsp4005_1>();
        }
    }
    public class Rsp4005_1
    {
        public string hq_type_code;
        public string prod_code;
        public uint error_no;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp4005_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
    /// <summary>
    /// file_offset is a ulong, while file_length and crc are uints. An offset can therefore point
    /// past 4294967295, but a single length can describe at most 4294967295.
    /// </summary>
    public class Req2001
    {
        public uint hq_file_type;
        public string hq_file_name;
        public uint crc;
        public ulong file_offset;
        public uint file_length;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2001()
        {
            // Only the name needs a default here; hq_file_type, crc, file_offset and file_length
            // all start at 0.
            this.hq_file_name = "";
        }
    }
    /// <summary>
    /// The reply repeats the same file fields as Req2001, using the same types, and adds error_no
    /// and original_data. A reader can compare offset and length between request and reply without
    /// any conversion.
    /// </summary>
    public class Rsp2001
    {
        public uint error_no;
        public uint hq_file_type;
        public string hq_file_name;
        public uint file_length;
        public ulong file_offset;
        public uint crc;
        public string original_data;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2001()
        {
            this.hq_file_name = "";
            // original_data starts empty, not null, so reading its Length on a fresh reply gives
            // 0.
            this.original_data = "";
        }
    }
    /// <summary>
    /// The request holds only a list of finance_mic entries. An empty list means a request with no
    /// entries, not a null field.
    /// </summary>
    public class Req2002
    {
        public List<Req2002_1> finance_mic_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2002()
        {
            this.finance_mic_grp = new List<Req2002_1>();
        }
    }
    public class Req2002_1
    {
        public string finance_mic;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2002_1()
        {
            this.finance_mic = "";
        }
    }
    /// <summary>
    /// This is the top of a three-level reply: Rsp2002_1 items hold Rsp2002_2 lists, which hold
    /// Rsp2002_3 lists, and every level is created empty by its own constructor.
    /// </summary>
    public class Rsp2002
    {
        public List<Rsp2002_1> finance_mic_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2002()
        {
            this.finance_mic_grp = new List<Rsp2002_1>();
        }
    }
    /// <summary>
    /// timezone is a signed int, so it can hold negative values, and dst is a byte from 0 to 255.
    /// market_date and init_date are uints that stay 0 until they are set.
    /// </summary>
    public class Rsp2002_1
    {
        public string finance_mic;
        public string finance_name;
        public uint market_date;
        public uint init_date;
        public int timezone;
        public string timezone_code;
        public byte dst;
        public List<Rsp2002_2> type_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2002_1()
        {
            this.finance_mic = "";
            this.finance_name = "";
            this.timezone_code = "";
            this.type_grp = new List<Rsp2002_2>();
        }
    }
    /// <summary>
    /// px_scale is unsigned and px_precision is signed. These classes store both as plain values
    /// and apply neither to any price field.
    /// </summary>
    public class Rsp2002_2
    {
        public string hq_type_code;
        public string hq_type_name;
        public string type_unitname;
        public uint px_scale;
        public int px_precision;
        public uint init_date;
        public List<Rsp2002_3> trade_section_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2002_2()
        {
            this.hq_type_code = "";
            this.hq_type_name = "";
            this.type_unitname = "";
            this.trade_section_grp = new List<Rsp2002_3>();
        }
    }
    /// <summary>
    /// This class has no reference fields, so its empty constructor leaves all four values at 0.
    /// opentime and closetime are uints, while open_min and close_min are signed ints that can go
    /// below zero.
    /// </summary>
    public class Rsp2002_3
    {
        public uint opentime;
        public uint closetime;
        public int open_min;
        public int close_min;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2002_3()
        {
        }
    }
    /// <summary>
    /// The request carries a single code string, which starts empty.
    /// </summary>
    public class Req2003
    {
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2003()
        {
            this.hq_type_code = "";
        }
    }
    /// <summary>
    /// The constructor sets only prod_grp. finance_mic, mic_abbr, finance_name and timezone_code
    /// are null on a fresh instance, unlike the matching fields of Rsp2002_1, which start empty.
    /// </summary>
    public class Rsp2003
    {
        public string finance_mic;
        public string mic_abbr;
        public string finance_name;
        public uint market_date;
        public uint init_date;
        public int timezone;
        public string timezone_code;
        public byte dst;
        public List<Rsp2003_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2003()
        {
            this.prod_grp = new List<Rsp2003_1>();
        }
    }
    /// <summary>
    /// The three price fields are signed longs that default to 0. chi_spelling_grp lets one product
    /// carry any number of chi_spelling entries, including none.
    /// </summary>
    public class Rsp2003_1
    {
        public string prod_code;
        public string hq_type_code;
        public string prod_name;
        public long preclose_px;
        public long up_px;
        public long down_px;
        public long special_marker;
        public List<Rsp2003_2> chi_spelling_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2003_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.prod_name = "";
            this.chi_spelling_grp = new List<Rsp2003_2>();
        }
    }
    /// <summary>
    /// This is a one-string wrapper, so several spellings can sit in a list next to the product
    /// they belong to.
    /// </summary>
    public class Rsp2003_2
    {
        public string chi_spelling;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2003_2()
        {
            this.chi_spelling = "";
        }
    }
    /// <summary>
    /// The request lists code pairs. The reply answers with Rsp2004_1 items, each of which holds
    /// its own underlying_grp list.
    /// </summary>
    public class Req2004
    {
        public List<Req2004_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2004()
        {
            this.prod_grp = new List<Req2004_1>();
        }
    }
    public class Req2004_1
    {
        public string prod_code;
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2004_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
    public class Rsp2004
    {
        public List<Rsp2004_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2004()
        {
            this.prod_grp = new List<Rsp2004_1>();
        }
    }
    /// <summary>
    /// underlying_grp is created empty per item, so a product with no underlying entries holds an
    /// empty list.
    /// </summary>
    public class Rsp2004_1
    {
        public string prod_code;
        public string hq_type_code;
        public List<Rsp2004_2> underlying_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2004_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.underlying_grp = new List<Rsp2004_2>();
        }
    }
    /// <summary>
    /// Each underlying entry has a uint type code and three strings, all of which start empty, so
    /// none of them is null on a new instance.
    /// </summary>
    public class Rsp2004_2
    {
        public uint underlying_type;
        public string underlying;
        public string prod_name;
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2004_2()
        {
            this.underlying = "";
            this.prod_name = "";
            this.hq_type_code = "";
        }
    }
    /// <summary>
    /// This request has the same layout as Req2004, with its own item type, Req2005_1.
    /// </summary>
    public class Req2005
    {
        public List<Req2005_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2005()
        {
            this.prod_grp = new List<Req2005_1>();
        }
    }
    public class Req2005_1
    {
        public string prod_code;
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2005_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
    public class Rsp2005
    {
        public List<Rsp2005_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2005()
        {
            this.prod_grp = new List<Rsp2005_1>();
        }
    }
    /// <summary>
    /// exer_grep holds the Rsp2005_2 entries for one product in the order they were added; the list
    /// does not sort them by date.
    /// </summary>
    public class Rsp2005_1
    {
        public string prod_code;
        public string hq_type_code;
        public List<Rsp2005_2> exer_grep;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2005_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.exer_grep = new List<Rsp2005_2>();
        }
    }
    /// <summary>
    /// The three counts are signed ints, rationed_px is a long and date is a uint, and all five
    /// start at 0. With no reference fields, the constructor has nothing to set.
    /// </summary>
    public class Rsp2005_2
    {
        public uint date;
        public int allotted_ps;
        public int rationed_ps;
        public long rationed_px;
        public int bonus_ps;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2005_2()
        {
        }
    }
    /// <summary>
    /// Both codes start empty, while f10_type and crc start at 0. Rsp2006 has a crc field of the
    /// same uint type.
    /// </summary>
    public class Req2006
    {
        public string prod_code;
        public string hq_type_code;
        public uint f10_type;
        public uint crc;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2006()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
    /// <summary>
    /// The reply repeats the product's two codes and holds a list of Rsp2006_1 entries, which
    /// starts empty.
    /// </summary>
    public class Rsp2006
    {
        public string prod_code;
        public string hq_type_code;
        public uint crc;
        public List<Rsp2006_1> f10_index_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2006()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.f10_index_grp = new List<Rsp2006_1>();
        }
    }
    /// <summary>
    /// f10_filepk is a long, the same type that Req2007_1 uses, so a value read here can be put
    /// into a Req2007 request without any conversion.
    /// </summary>
    public class Rsp2006_1
    {
        public long f10_filepk;
        public string f10_title;
        public byte f10_group;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2006_1()
        {
            this.f10_title = "";
        }
    }
    /// <summary>
    /// f10_filepk_grp holds the long keys to ask for. An empty list is a request naming no keys.
    /// </summary>
    public class Req2007
    {
        public string prod_code;
        public string hq_type_code;
        public uint f10_type;
        public List<Req2007_1> f10_filepk_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2007()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.f10_filepk_grp = new List<Req2007_1>();
        }
    }
    /// <summary>
    /// This item wraps a single long, so keys can be listed, and the constructor has nothing to
    /// initialize.
    /// </summary>
    public class Req2007_1
    {
        public long f10_filepk;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2007_1()
        {
        }
    }
    public class Rsp2007
    {
        public string prod_code;
        public string hq_type_code;
        public List<Rsp2007_1> f10_txt_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2007()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.f10_txt_grp = new List<Rsp2007_1>();
        }
    }
    /// <summary>
    /// Each text entry has its own error_no, so one reply can carry entries that differ in that
    /// value. f10_title and original_data start empty, and the numeric fields start at 0.
    /// </summary>
    public class Rsp2007_1
    {
        public uint date;
        public uint time;
        public long f10_filepk;
        public string f10_title;
        public byte f10_market;
        public byte f10_group;
        public uint error_no;
        public string original_data;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2007_1()
        {
            this.f10_title = "";
            this.original_data = "";
        }
    }
    /// <summary>
    /// This request has the same layout as Req2004 and Req2005, a list of code pairs, with
    /// Req2008_1 as the item type.
    /// </summary>
    public class Req2008
    {
        public List<Req2008_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2008()
        {
            this.prod_grp = new List<Req2008_1>();
        }
    }
    public class Req2008_1
    {
        public string prod_code;
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req2008_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
    public class Rsp2008
    {
        public List<Rsp2008_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2008()
        {
            this.prod_grp = new List<Rsp2008_1>();
        }
    }
    /// <summary>
    /// All ten string fields are set to empty in the constructor, so every string on a new instance
    /// is non-null. margin_rate and price_scale_unit are stored as text, so any arithmetic on them
    /// needs a parse first. shares_per_hand and exercise_price are signed, and the other numeric
    /// fields are unsigned.
    /// </summary>
    public class Rsp2008_1
    {
        public string prod_code;
        public string prod_name;
        public string hq_type_code;
        public string symbol_detail;
        public uint enable;
        public uint can_trade;
        public string money_type;
        public string price_scale_unit;
        public uint min_move;
        public uint big_point_value;
        public uint bid_ask_depth;
        public int shares_per_hand;
        public uint max_market_order_volume;
        public uint limit_market_order_volume;
        public uint max_limit_shares;
        public string margin_rate;
        public uint margin_model;
        public uint code_type;
        public string relative_code;
        public uint contract_year;
        public uint contract_month;
        public uint expire_date;
        public uint is_series;
        public uint op_type;
        public uint op_style;
        public long exercise_price;
        public string broker_code;
        public uint exercise_date;
        public string underlying;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp2008_1()
        {
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
            this.symbol_detail = "";
            this.money_type = "";
            this.price_scale_unit = "";
            this.margin_rate = "";
            this.relative_code = "";
            this.broker_code = "";
            this.underlying = "";
        }
    }
    /// <summary>
    /// The request pairs a list of products with a list of fields. Both lists start empty and keep
    /// insertion order, and hq_level is a byte that defaults to 0.
    /// </summary>
    public class Req3001
    {
        public byte hq_level;
        public List<Req3001_1> prod_grp;
        public List<Req3001_2> field_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req3001()
        {
            this.prod_grp = new List<Req3001_1>();
            this.field_grp = new List<Req3001_2>();
        }
    }
    public class Req3001_1
    {
        public string prod_code;
        public string hq_type_code;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req3001_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
    /// <summary>
    /// Each entry carries both a numeric field_id and a field_name. Nothing in this class links the
    /// two or checks one against the other.
    /// </summary>
    public class Req3001_2
    {
        public uint field_id;
        public string field_name;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req3001_2()
        {
            this.field_name = "";
        }
    }
    /// <summary>
    /// The reply wraps Rsp3001_1 product records and has its own hq_level byte, separate from the
    /// one on Req3001.
    /// </summary>
    public class Rsp3001
    {
        public byte hq_level;
        public List<Rsp3001_1> prod_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp3001()
        {
            this.prod_grp = new List<Rsp3001_1>();
        }
    }
    /// <summary>
    /// This is a wide per-product record. The price fields are signed longs, the volume-like fields
    /// mix ulong, long and uint, and the ratio fields are ints, so mixed arithmetic needs explicit
    /// casts. Any field the filler does not set stays 0.
    /// </summary>
    public class Rsp3001_1
    {
        public string prod_code;
        public string prod_name;
        public string hq_type_code;
        public string industry_code;
        public string money_type;
        public uint data_timestamp;
        public uint trade_mins;
        public string trade_status;
        public long preclose_px;
        public long open_px;
        public long last_px;
        public long high_px;
        public long low_px;
        public long close_px;
        public long avg_px;
        public long wavg_px;
        public uint business_count;
        public ulong business_amount;
        public ulong business_balance;
        public ulong business_balance_scale;
        public long up_px;
        public long down_px;
        public ulong current_amount;
        public ulong business_amount_in;
        public ulong business_amount_out;
        public ulong tot_buy_amount;
        public ulong tot_sell_amount;
        public long wavg_bid_px;
        public long wavg_offer_px;
        public List<Rsp3001_2> bid_grp;
        public List<Rsp3001_4> offer_grp;
        public int entrust_rate;
        public long entrust_diff;
        public long w52_low_px;
        public long w52_high_px;
        public long px_change;
        public int amplitude;
        public int px_change_rate;
        public long popc_px;
        public int trade_section;
        public ulong svol;
        public long circulation_amount;
        public ulong total_shares;
        public long market_value;
        public long circulation_value;
        public int vol_ratio;
        public int turnover_ratio;
        public long amount;
        public long prev_amount;
        public long amount_delta;
        public long prev_settlement;
        public long settlement;
        public long iopv;
        public long debt_fund_value;
        public int eps;
        public int bps;
        public int dyn_pb_rate;
        public int pe_rate;
        public int fin_quarter;
        public int fin_end_date;
        public int shares_per_hand;
        public int rise_count;
        public int fall_count;
        public int member_count;
        public List<Rsp3001_6> rise_first_grp;
        public List<Rsp3001_7> fall_first_grp;
        public long special_marker;
        public string underlying;
        public uint exercise_date;
        public long exercise_price;
        public uint contract_unit;
        public string contract_code;
        public string exercise_type;
        public string call_put;
        public uint start_trade_date;
        public uint end_trade_date;
        public uint expire_date;
        public uint security_status_flag;
        public int tick_size;
        public string trading_phase_code;
        public int auction_price;
        public long matched_qty;
        public int min5_chgpct;
        public int issue_date;
        public long ipo_price;
        public List<Rsp3001_8> chi_spelling_grp;
        public long gamma_index;
        public long delta_index;
        public long real_leverage;
        public long option_price;
        public uint neeq_maker_count;
        public long total_offerqty;
        public long total_bidqty;
        public long total_offer_turnover;
        public long total_bid_turnover;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp3001_1()
        {
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
            this.industry_code = "";
            this.money_type = "";
            this.trade_status = "";
            this.underlying = "";
            this.contract_code = "";
            this.exercise_type = "";
            this.call_put = "";
            this.trading_phase_code = "";
            this.bid_grp = new List<Rsp3001_2>();
            this.offer_grp = new List<Rsp3001_4>();
            this.rise_first_grp = new List<Rsp3001_6>();
            this.fall_first_grp = new List<Rsp3001_7>();
            this.chi_spelling_grp = new List<Rsp3001_8>();
        }
    }
    /// <summary>
    /// This is one entry of bid_grp: a long price, a ulong total amount and a uint count. Its
    /// entrust_grp list is created empty by the constructor.
    /// </summary>
    public class Rsp3001_2
    {
        public long entrust_px;
        public ulong total_entrust_amount;
        public uint entrust_count;
        public List<Rsp3001_3> entrust_grp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp3001_2()
        {
            this.entrust_grp = new List<Rsp3001_3>();
        }
    }
}
