/*
 * Keeps one process-wide table that maps string keys to detail strings, filled from
 * Resources2.Literals entries and read by key or by count. The static constructor fills the table
 * through LoadDetails before any member runs, and GetDetail and GetLength then read whatever
 * dictionary the single static field holds at that moment. FromDump can swap in a table parsed
 * from a UTF-8 JSON stream. ToDump first rebuilds the built-in table and only then serializes it,
 * so a dump never carries entries that FromDump loaded. Because LoadDetails refills the table in
 * place and FromDump replaces it whole, the most recent of those two calls decides every later
 * lookup.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace QUABERIX.Tool.CodeEditor.Python
{
    /// <summary>
    /// Being static, the class cannot be instantiated or subclassed. The runtime runs the static
    /// constructor before the first member access, so no caller can reach the field before it holds
    /// a dictionary.
    /// </summary>
    public static class MessageDetail
    {
        /// <summary>
        /// Runs once per application domain, on first use of the class. If LoadDetails throws here,
        /// for example because two literals give the same key and Add rejects the duplicate, the
        /// runtime wraps the error in a TypeInitializationException. Every later use of the class
        /// then throws again instead of retrying.
        /// </summary>
        static MessageDetail()
        {
            // The field must hold an object before LoadDetails runs, because LoadDetails calls
            // Clear on it. GetDetail and GetLength also dereference it without a null check.
            _details = new Dictionary<string, string>();
            
            // Right after the assignment above the table is empty, so this condition always holds
            // and the load always runs. The null test can never be true at this point.
            if (_details == null || _details.Count == 0)
            { LoadDetails(); }
        }

        /// <summary>
        /// A key that is not present yields string.Empty instead of throwing, so a caller cannot
        /// tell a missing key from a key whose stored value is empty. A null key is not guarded,
        /// and Dictionary.ContainsKey throws ArgumentNullException for it. Matching is ordinal and
        /// case-sensitive, because both the built-in table and the one Json.NET creates use the
        /// default string comparer.
        /// </summary>
        public static string GetDetail(string key)
        {
            // If FromDump installed a table in which a key maps to a JSON null, that null is
            // returned here as it stands, not as string.Empty.
            if(_details.ContainsKey(key))
            { return _details[key]; }

            // Reached only when the key is absent from the table currently held by the field,
            // whichever method last filled it.
            return string.Empty;
        }

        /// <summary>
        /// Resets the table to the built-in pairs by emptying the dictionary object the field
        /// refers to and then adding each pair. Both key and value come from
        /// Resources2.Literals.Get with an integer index. It is called from the static constructor
        /// and from ToDump. After a FromDump, it empties and refills the very dictionary that
        /// FromDump installed.
        /// </summary>
        private static void LoadDetails()
        {
            // Never true: the constructor sets the field, and FromDump keeps the old table when the
            // stream holds none.
            if (_details == null)
            {
                _details = new Dictionary<string, string>();
            }
            // Clearing first is what lets ToDump call this method a second time. Without it, the
            // first Add would find its key already present and throw ArgumentException.
            _details.Clear();

            // Each line from here adds one pair, 247 in all. Add, unlike the indexer, throws on a
            // duplicate key, so every key literal must be distinct. A throw partway leaves the
            // table holding only the pairs added before the failing line, because the Clear above
            // has already run.
            _details.Add(Resources2.Literals.Get(664), Resources2.Literals.Get(678));
            _details.Add(Resources2.Literals.Get(786), Resources2.Literals.Get(800));
            _details.Add(Resources2.Literals.Get(882), Resources2.Literals.Get(896));
            _details.Add(Resources2.Literals.Get(996), Resources2.Literals.Get(1010));
            _details.Add(Resources2.Literals.Get(1146), Resources2.Literals.Get(1160));
            _details.Add(Resources2.Literals.Get(1258), Resources2.Literals.Get(1272));
            _details.Add(Resources2.Literals.Get(1362), Resources2.Literals.Get(1376));
            _details.Add(Resources2.Literals.Get(1586), Resources2.Literals.Get(1600));
            _details.Add(Resources2.Literals.Get(1736), Resources2.Literals.Get(1750));
            _details.Add(Resources2.Literals.Get(1988), Resources2.Literals.Get(2002));
            _details.Add(Resources2.Literals.Get(2080), Resources2.Literals.Get(2094));
            _details.Add(Resources2.Literals.Get(2190), Resources2.Literals.Get(2204));
            _details.Add(Resources2.Literals.Get(2340), Resources2.Literals.Get(2354));
            _details.Add(Resources2.Literals.Get(2510), Resources2.Literals.Get(2524));
            _details.Add(Resources2.Literals.Get(2646), Resources2.Literals.Get(2660));
            _details.Add(Resources2.Literals.Get(2754), Resources2.Literals.Get(2768));
            _details.Add(Resources2.Literals.Get(2898), Resources2.Literals.Get(2912));
            _details.Add(Resources2.Literals.Get(3004), Resources2.Literals.Get(3018));
            _details.Add(Resources2.Literals.Get(3146), Resources2.Literals.Get(3160));
            _details.Add(Resources2.Literals.Get(3288), Resources2.Literals.Get(3302));
            _details.Add(Resources2.Literals.Get(3574), Resources2.Literals.Get(3588));
            _details.Add(Resources2.Literals.Get(3822), Resources2.Literals.Get(3836));
            _details.Add(Resources2.Literals.Get(3946), Resources2.Literals.Get(3960));
            _details.Add(Resources2.Literals.Get(4108), Resources2.Literals.Get(4122));
            _details.Add(Resources2.Literals.Get(4260), Resources2.Literals.Get(4274));
            _details.Add(Resources2.Literals.Get(4384), Resources2.Literals.Get(4398));
            _details.Add(Resources2.Literals.Get(4506), Resources2.Literals.Get(4520));
            _details.Add(Resources2.Literals.Get(4706), Resources2.Literals.Get(4720));
            _details.Add(Resources2.Literals.Get(4814), Resources2.Literals.Get(4828));
            _details.Add(Resources2.Literals.Get(5044), Resources2.Literals.Get(5058));
            _details.Add(Resources2.Literals.Get(5324), Resources2.Literals.Get(5338));
            _details.Add(Resources2.Literals.Get(5642), Resources2.Literals.Get(5656));
            _details.Add(Resources2.Literals.Get(5828), Resources2.Literals.Get(5842));
            _details.Add(Resources2.Literals.Get(5998), Resources2.Literals.Get(6012));
            _details.Add(Resources2.Literals.Get(6236), Resources2.Literals.Get(6250));
            _details.Add(Resources2.Literals.Get(6366), Resources2.Literals.Get(6380));
            _details.Add(Resources2.Literals.Get(6510), Resources2.Literals.Get(6524));
            _details.Add(Resources2.Literals.Get(6686), Resources2.Literals.Get(6700));
            _details.Add(Resources2.Literals.Get(6934), Resources2.Literals.Get(6948));
            _details.Add(Resources2.Literals.Get(7072), Resources2.Literals.Get(7086));
            _details.Add(Resources2.Literals.Get(7310), Resources2.Literals.Get(7324));
            _details.Add(Resources2.Literals.Get(7502), Resources2.Literals.Get(7516));
            _details.Add(Resources2.Literals.Get(7744), Resources2.Literals.Get(7758));
            _details.Add(Resources2.Literals.Get(8042), Resources2.Literals.Get(8056));
            _details.Add(Resources2.Literals.Get(8420), Resources2.Literals.Get(8434));
            _details.Add(Resources2.Literals.Get(8960), Resources2.Literals.Get(8974));
            _details.Add(Resources2.Literals.Get(9264), Resources2.Literals.Get(9278));
            _details.Add(Resources2.Literals.Get(9446), Resources2.Literals.Get(9460));
            _details.Add(Resources2.Literals.Get(9596), Resources2.Literals.Get(9610));
            _details.Add(Resources2.Literals.Get(9736), Resources2.Literals.Get(9750));
            _details.Add(Resources2.Literals.Get(9856), Resources2.Literals.Get(9870));
            _details.Add(Resources2.Literals.Get(10056), Resources2.Literals.Get(10070));
            _details.Add(Resources2.Literals.Get(10272), Resources2.Literals.Get(10286));
            _details.Add(Resources2.Literals.Get(10534), Resources2.Literals.Get(10548));
            _details.Add(Resources2.Literals.Get(10686), Resources2.Literals.Get(10700));
            _details.Add(Resources2.Literals.Get(10850), Resources2.Literals.Get(10864));
            _details.Add(Resources2.Literals.Get(11182), Resources2.Literals.Get(11196));
            _details.Add(Resources2.Literals.Get(11406), Resources2.Literals.Get(11420));
            _details.Add(Resources2.Literals.Get(11562), Resources2.Literals.Get(11576));
            _details.Add(Resources2.Literals.Get(11962), Resources2.Literals.Get(11976));
            _details.Add(Resources2.Literals.Get(12230), Resources2.Literals.Get(12244));
            _details.Add(Resources2.Literals.Get(12510), Resources2.Literals.Get(12524));
            _details.Add(Resources2.Literals.Get(12768), Resources2.Literals.Get(12782));
            _details.Add(Resources2.Literals.Get(12922), Resources2.Literals.Get(12936));
            _details.Add(Resources2.Literals.Get(13128), Resources2.Literals.Get(13142));
            _details.Add(Resources2.Literals.Get(13444), Resources2.Literals.Get(13458));
            _details.Add(Resources2.Literals.Get(13852), Resources2.Literals.Get(13866));
            _details.Add(Resources2.Literals.Get(14124), Resources2.Literals.Get(14138));
            _details.Add(Resources2.Literals.Get(14332), Resources2.Literals.Get(14346));
            _details.Add(Resources2.Literals.Get(14486), Resources2.Literals.Get(14500));
            _details.Add(Resources2.Literals.Get(14840), Resources2.Literals.Get(14854));
            _details.Add(Resources2.Literals.Get(15084), Resources2.Literals.Get(15098));
            _details.Add(Resources2.Literals.Get(15706), Resources2.Literals.Get(15720));
            _details.Add(Resources2.Literals.Get(16182), Resources2.Literals.Get(16196));
            _details.Add(Resources2.Literals.Get(16338), Resources2.Literals.Get(16352));
            _details.Add(Resources2.Literals.Get(16812), Resources2.Literals.Get(16826));
            _details.Add(Resources2.Literals.Get(16958), Resources2.Literals.Get(16972));
            _details.Add(Resources2.Literals.Get(17172), Resources2.Literals.Get(17186));
            _details.Add(Resources2.Literals.Get(17548), Resources2.Literals.Get(17562));
            _details.Add(Resources2.Literals.Get(17820), Resources2.Literals.Get(17834));
            _details.Add(Resources2.Literals.Get(18116), Resources2.Literals.Get(18130));
            _details.Add(Resources2.Literals.Get(18508), Resources2.Literals.Get(18522));
            _details.Add(Resources2.Literals.Get(18662), Resources2.Literals.Get(18676));
            _details.Add(Resources2.Literals.Get(19030), Resources2.Literals.Get(19044));
            _details.Add(Resources2.Literals.Get(19210), Resources2.Literals.Get(19224));
            _details.Add(Resources2.Literals.Get(19350), Resources2.Literals.Get(19364));
            _details.Add(Resources2.Literals.Get(19706), Resources2.Literals.Get(19720));
            _details.Add(Resources2.Literals.Get(19976), Resources2.Literals.Get(19990));
            _details.Add(Resources2.Literals.Get(20182), Resources2.Literals.Get(20196));
            _details.Add(Resources2.Literals.Get(20420), Resources2.Literals.Get(20434));
            _details.Add(Resources2.Literals.Get(20710), Resources2.Literals.Get(20724));
            _details.Add(Resources2.Literals.Get(21126), Resources2.Literals.Get(21140));
            _details.Add(Resources2.Literals.Get(21342), Resources2.Literals.Get(21356));
            _details.Add(Resources2.Literals.Get(21582), Resources2.Literals.Get(21596));
            _details.Add(Resources2.Literals.Get(21828), Resources2.Literals.Get(21842));
            _details.Add(Resources2.Literals.Get(22062), Resources2.Literals.Get(22076));
            _details.Add(Resources2.Literals.Get(22456), Resources2.Literals.Get(22470));
            _details.Add(Resources2.Literals.Get(22816), Resources2.Literals.Get(22830));
            _details.Add(Resources2.Literals.Get(22982), Resources2.Literals.Get(22996));
            _details.Add(Resources2.Literals.Get(23144), Resources2.Literals.Get(23158));
            _details.Add(Resources2.Literals.Get(23384), Resources2.Literals.Get(23398));
            _details.Add(Resources2.Literals.Get(23558), Resources2.Literals.Get(23572));
            _details.Add(Resources2.Literals.Get(23884), Resources2.Literals.Get(23898));
            _details.Add(Resources2.Literals.Get(24338), Resources2.Literals.Get(24352));
            _details.Add(Resources2.Literals.Get(24540), Resources2.Literals.Get(24554));
            _details.Add(Resources2.Literals.Get(24698), Resources2.Literals.Get(24712));
            _details.Add(Resources2.Literals.Get(24904), Resources2.Literals.Get(24918));
            _details.Add(Resources2.Literals.Get(25058), Resources2.Literals.Get(25072));
            _details.Add(Resources2.Literals.Get(25448), Resources2.Literals.Get(25462));
            _details.Add(Resources2.Literals.Get(25708), Resources2.Literals.Get(25722));
            _details.Add(Resources2.Literals.Get(25928), Resources2.Literals.Get(25942));
            _details.Add(Resources2.Literals.Get(26344), Resources2.Literals.Get(26358));
            _details.Add(Resources2.Literals.Get(26680), Resources2.Literals.Get(26694));
            _details.Add(Resources2.Literals.Get(27058), Resources2.Literals.Get(27072));
            _details.Add(Resources2.Literals.Get(27362), Resources2.Literals.Get(27376));
            _details.Add(Resources2.Literals.Get(27836), Resources2.Literals.Get(27850));
            _details.Add(Resources2.Literals.Get(28024), Resources2.Literals.Get(28038));
            _details.Add(Resources2.Literals.Get(28160), Resources2.Literals.Get(28174));
            _details.Add(Resources2.Literals.Get(28380), Resources2.Literals.Get(28394));
            _details.Add(Resources2.Literals.Get(28800), Resources2.Literals.Get(28814));
            _details.Add(Resources2.Literals.Get(28992), Resources2.Literals.Get(29006));
            _details.Add(Resources2.Literals.Get(29120), Resources2.Literals.Get(29134));
            _details.Add(Resources2.Literals.Get(29260), Resources2.Literals.Get(29274));
            _details.Add(Resources2.Literals.Get(29406), Resources2.Literals.Get(29420));
            _details.Add(Resources2.Literals.Get(29544), Resources2.Literals.Get(29558));
            _details.Add(Resources2.Literals.Get(29690), Resources2.Literals.Get(29704));
            _details.Add(Resources2.Literals.Get(29810), Resources2.Literals.Get(29824));
            _details.Add(Resources2.Literals.Get(29972), Resources2.Literals.Get(29986));
            _details.Add(Resources2.Literals.Get(30092), Resources2.Literals.Get(30106));
            _details.Add(Resources2.Literals.Get(30262), Resources2.Literals.Get(30276));
            _details.Add(Resources2.Literals.Get(30462), Resources2.Literals.Get(30476));
            _details.Add(Resources2.Literals.Get(30598), Resources2.Literals.Get(30612));
            _details.Add(Resources2.Literals.Get(30722), Resources2.Literals.Get(30736));
            _details.Add(Resources2.Literals.Get(30850), Resources2.Literals.Get(30864));
            _details.Add(Resources2.Literals.Get(31218), Resources2.Literals.Get(31232));
            _details.Add(Resources2.Literals.Get(31504), Resources2.Literals.Get(31518));
            _details.Add(Resources2.Literals.Get(31802), Resources2.Literals.Get(31816));
            _details.Add(Resources2.Literals.Get(32176), Resources2.Literals.Get(32190));
            _details.Add(Resources2.Literals.Get(32534), Resources2.Literals.Get(32548));
            _details.Add(Resources2.Literals.Get(32848), Resources2.Literals.Get(32862));
            _details.Add(Resources2.Literals.Get(33154), Resources2.Literals.Get(33168));
            _details.Add(Resources2.Literals.Get(33464), Resources2.Literals.Get(33478));
            _details.Add(Resources2.Literals.Get(33732), Resources2.Literals.Get(33746));
            _details.Add(Resources2.Literals.Get(34120), Resources2.Literals.Get(34134));
            _details.Add(Resources2.Literals.Get(34432), Resources2.Literals.Get(34446));
            _details.Add(Resources2.Literals.Get(34748), Resources2.Literals.Get(34762));
            _details.Add(Resources2.Literals.Get(35064), Resources2.Literals.Get(35078));
            _details.Add(Resources2.Literals.Get(35372), Resources2.Literals.Get(35386));
            _details.Add(Resources2.Literals.Get(35644), Resources2.Literals.Get(35658));
            _details.Add(Resources2.Literals.Get(35940), Resources2.Literals.Get(35954));
            _details.Add(Resources2.Literals.Get(36416), Resources2.Literals.Get(36430));
            _details.Add(Resources2.Literals.Get(36686), Resources2.Literals.Get(36700));
            _details.Add(Resources2.Literals.Get(36962), Resources2.Literals.Get(36976));
            _details.Add(Resources2.Literals.Get(37242), Resources2.Literals.Get(37256));
            _details.Add(Resources2.Literals.Get(37522), Resources2.Literals.Get(37536));
            _details.Add(Resources2.Literals.Get(37792), Resources2.Literals.Get(37806));
            _details.Add(Resources2.Literals.Get(38070), Resources2.Literals.Get(38084));
            _details.Add(Resources2.Literals.Get(38340), Resources2.Literals.Get(38354));
            _details.Add(Resources2.Literals.Get(38620), Resources2.Literals.Get(38634));
            _details.Add(Resources2.Literals.Get(38900), Resources2.Literals.Get(38914));
            _details.Add(Resources2.Literals.Get(39190), Resources2.Literals.Get(39204));
            _details.Add(Resources2.Literals.Get(39472), Resources2.Literals.Get(39486));
            _details.Add(Resources2.Literals.Get(39748), Resources2.Literals.Get(39762));
            _details.Add(Resources2.Literals.Get(40030), Resources2.Literals.Get(40044));
            _details.Add(Resources2.Literals.Get(40444), Resources2.Literals.Get(40458));
            _details.Add(Resources2.Literals.Get(40730), Resources2.Literals.Get(40744));
            _details.Add(Resources2.Literals.Get(41008), Resources2.Literals.Get(41022));
            _details.Add(Resources2.Literals.Get(41346), Resources2.Literals.Get(41360));
            _details.Add(Resources2.Literals.Get(41700), Resources2.Literals.Get(41714));
            _details.Add(Resources2.Literals.Get(42008), Resources2.Literals.Get(42022));
            _details.Add(Resources2.Literals.Get(42292), Resources2.Literals.Get(42306));
            _details.Add(Resources2.Literals.Get(42570), Resources2.Literals.Get(42584));
            _details.Add(Resources2.Literals.Get(42902), Resources2.Literals.Get(42916));
            _details.Add(Resources2.Literals.Get(43238), Resources2.Literals.Get(43252));
            _details.Add(Resources2.Literals.Get(43526), Resources2.Literals.Get(43540));
            _details.Add(Resources2.Literals.Get(43808), Resources2.Literals.Get(43822));
            _details.Add(Resources2.Literals.Get(44196), Resources2.Literals.Get(44210));
            _details.Add(Resources2.Literals.Get(44504), Resources2.Literals.Get(44518));
            _details.Add(Resources2.Literals.Get(44764), Resources2.Literals.Get(44778));
            _details.Add(Resources2.Literals.Get(45048), Resources2.Literals.Get(45062));
            _details.Add(Resources2.Literals.Get(45330), Resources2.Literals.Get(45344));
            _details.Add(Resources2.Literals.Get(45662), Resources2.Literals.Get(45676));
            _details.Add(Resources2.Literals.Get(45872), Resources2.Literals.Get(45886));
            _details.Add(Resources2.Literals.Get(46014), Resources2.Literals.Get(46028));
            _details.Add(Resources2.Literals.Get(46154), Resources2.Literals.Get(46168));
            _details.Add(Resources2.Literals.Get(46346), Resources2.Literals.Get(46360));
            _details.Add(Resources2.Literals.Get(47232), Resources2.Literals.Get(47246));
            _details.Add(Resources2.Literals.Get(47742), Resources2.Literals.Get(47756));
            _details.Add(Resources2.Literals.Get(47952), Resources2.Literals.Get(47966));
            _details.Add(Resources2.Literals.Get(48132), Resources2.Literals.Get(48146));
            _details.Add(Resources2.Literals.Get(48266), Resources2.Literals.Get(48280));
            _details.Add(Resources2.Literals.Get(48434), Resources2.Literals.Get(48448));
            _details.Add(Resources2.Literals.Get(48776), Resources2.Literals.Get(48790));
            _details.Add(Resources2.Literals.Get(48996), Resources2.Literals.Get(49010));
            _details.Add(Resources2.Literals.Get(49218), Resources2.Literals.Get(49232));
            _details.Add(Resources2.Literals.Get(49454), Resources2.Literals.Get(49468));
            _details.Add(Resources2.Literals.Get(49598), Resources2.Literals.Get(49612));
            _details.Add(Resources2.Literals.Get(49874), Resources2.Literals.Get(49888));
            _details.Add(Resources2.Literals.Get(49994), Resources2.Literals.Get(50008));
            _details.Add(Resources2.Literals.Get(50264), Resources2.Literals.Get(50278));
            _details.Add(Resources2.Literals.Get(50456), Resources2.Literals.Get(50470));
            _details.Add(Resources2.Literals.Get(50600), Resources2.Literals.Get(50614));
            _details.Add(Resources2.Literals.Get(50852), Resources2.Literals.Get(50866));
            _details.Add(Resources2.Literals.Get(51124), Resources2.Literals.Get(51138));
            _details.Add(Resources2.Literals.Get(51344), Resources2.Literals.Get(51358));
            _details.Add(Resources2.Literals.Get(51504), Resources2.Literals.Get(51518));
            _details.Add(Resources2.Literals.Get(51774), Resources2.Literals.Get(51788));
            _details.Add(Resources2.Literals.Get(51926), Resources2.Literals.Get(51940));
            _details.Add(Resources2.Literals.Get(52020), Resources2.Literals.Get(52034));
            _details.Add(Resources2.Literals.Get(52160), Resources2.Literals.Get(52174));
            _details.Add(Resources2.Literals.Get(52304), Resources2.Literals.Get(52318));
            _details.Add(Resources2.Literals.Get(52530), Resources2.Literals.Get(52544));
            _details.Add(Resources2.Literals.Get(52670), Resources2.Literals.Get(52684));
            _details.Add(Resources2.Literals.Get(52884), Resources2.Literals.Get(52898));
            _details.Add(Resources2.Literals.Get(53246), Resources2.Literals.Get(53260));
            _details.Add(Resources2.Literals.Get(53536), Resources2.Literals.Get(53550));
            _details.Add(Resources2.Literals.Get(53750), Resources2.Literals.Get(53764));
            _details.Add(Resources2.Literals.Get(53932), Resources2.Literals.Get(53946));
            _details.Add(Resources2.Literals.Get(54282), Resources2.Literals.Get(54296));
            _details.Add(Resources2.Literals.Get(54532), Resources2.Literals.Get(54546));
            _details.Add(Resources2.Literals.Get(54692), Resources2.Literals.Get(54706));
            _details.Add(Resources2.Literals.Get(54848), Resources2.Literals.Get(54862));
            _details.Add(Resources2.Literals.Get(55062), Resources2.Literals.Get(55076));
            _details.Add(Resources2.Literals.Get(55286), Resources2.Literals.Get(55300));
            _details.Add(Resources2.Literals.Get(55630), Resources2.Literals.Get(55644));
            _details.Add(Resources2.Literals.Get(55868), Resources2.Literals.Get(55882));
            _details.Add(Resources2.Literals.Get(56080), Resources2.Literals.Get(56094));
            _details.Add(Resources2.Literals.Get(56240), Resources2.Literals.Get(56254));
            _details.Add(Resources2.Literals.Get(56402), Resources2.Literals.Get(56416));
            _details.Add(Resources2.Literals.Get(56598), Resources2.Literals.Get(56612));
            _details.Add(Resources2.Literals.Get(57052), Resources2.Literals.Get(57066));
            _details.Add(Resources2.Literals.Get(57546), Resources2.Literals.Get(57560));
            _details.Add(Resources2.Literals.Get(58006), Resources2.Literals.Get(58020));
            _details.Add(Resources2.Literals.Get(58332), Resources2.Literals.Get(58346));
            _details.Add(Resources2.Literals.Get(58734), Resources2.Literals.Get(58748));
            _details.Add(Resources2.Literals.Get(58958), Resources2.Literals.Get(58972));
            _details.Add(Resources2.Literals.Get(59300), Resources2.Literals.Get(59314));
            _details.Add(Resources2.Literals.Get(59450), Resources2.Literals.Get(59464));
            _details.Add(Resources2.Literals.Get(59696), Resources2.Literals.Get(59710));
            _details.Add(Resources2.Literals.Get(59872), Resources2.Literals.Get(59886));
            _details.Add(Resources2.Literals.Get(60608), Resources2.Literals.Get(60622));
            _details.Add(Resources2.Literals.Get(60788), Resources2.Literals.Get(60802));
            _details.Add(Resources2.Literals.Get(60980), Resources2.Literals.Get(60994));
            _details.Add(Resources2.Literals.Get(61310), Resources2.Literals.Get(61324));
            _details.Add(Resources2.Literals.Get(61578), Resources2.Literals.Get(61592));
            _details.Add(Resources2.Literals.Get(61732), Resources2.Literals.Get(61746));
            _details.Add(Resources2.Literals.Get(62100), Resources2.Literals.Get(62114));
        }

        /// <summary>
        /// Returns the built-in table as UTF-8 JSON bytes. It calls LoadDetails first, so the
        /// output always reflects the Resources2 literals and never a table installed by FromDump.
        /// As a side effect, any table loaded by FromDump is lost for every later GetDetail and
        /// GetLength call.
        /// </summary>
        public static byte[] ToDump()
        {
            // This call also means each dump re-reads all the literals, so its cost grows with the
            // number of Add lines rather than being paid once.
            LoadDetails();

            // Json.NET writes a Dictionary<string,string> as one JSON object whose property names
            // are the keys. For example, a table holding key a with value b becomes {"a":"b"}.
            // This is the shape FromDump reads back.
            var json = JsonConvert.SerializeObject(_details);
            // Encoding.UTF8.GetBytes emits no byte-order mark, so the array starts directly with
            // the opening brace. FromDump reads with mark detection on, so it accepts these bytes
            // and also text that does begin with a mark.
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// Replaces the whole table with the JSON object read from the stream, in the form ToDump
        /// writes. Entries are not merged with the existing ones, so keys missing from the stream
        /// disappear from lookups. A null stream is ignored and the current table stays.
        /// </summary>
        public static void FromDump(Stream stream)
        {
            if (stream == null)
            { return; }

            // Reading always starts from the beginning, so a stream that was just written and left
            // at its end still parses. Setting Position needs a seekable stream, and a
            // non-seekable one throws NotSupportedException here before anything is read.
            stream.Position = 0;
            // The arguments give UTF-8 as the default encoding, turn on byte-order-mark detection,
            // set a buffer size of 1024 and pass leaveOpen true. With leaveOpen true, disposing
            // the reader does not close the caller's stream, so the caller keeps ownership and
            // must dispose it.
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                // ReadToEnd loads the whole remaining stream into one string before parsing. If
                // the text deserializes to null, as the JSON literal null does, the ?? keeps the
                // previous table. Malformed JSON, or a root that is not an object, makes Json.NET
                // throw. In that case the assignment never happens and the old table also
                // survives.
                _details = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd()) ?? _details;
            }
        }

        /// <summary>
        /// Returns the pair count of the current table. That is 247 after the constructor or a
        /// ToDump, or the size of the last table that FromDump installed.
        /// </summary>
        public static int GetLength()
        {
            return _details.Count;
        }

        /// <summary>
        /// The one shared table behind every member. It is assigned in the constructor and in
        /// FromDump, and LoadDetails empties and refills it in place. Because FromDump falls back
        /// to the old value on a null result, the field stays non-null once type initialization has
        /// succeeded.
        /// </summary>
        private static Dictionary<string, string> _details;
    }
}
