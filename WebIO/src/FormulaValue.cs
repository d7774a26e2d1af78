/// <summary>
/// Holds a set of numeric values, each wrapped in a SecurityFloat built from 1f, and fills them
/// from GameManager.Instance.GV using the six-digit key that matches each field's name. Callers
/// read the public fields directly, so on an instance where LoadValues has not yet run every keyed
/// field still holds its constructed 1f. LoadValues is guarded by the private bInit flag. The first
/// call sets the flag and copies each keyed value in; any later call on the same instance returns
/// at once without reading again. panelH and panelV use the same wrapper type but have no key and
/// take no part in the loading pass.
/// </summary>
public class FormulaValue
{
	/// <summary>
	/// LoadValues sets this to true as its first step, and nothing in this class clears it, so the
	/// load runs at most once per FormulaValue instance. A fresh instance starts at false and loads
	/// on its own first call. If GV would return something different later, calling LoadValues
	/// again on the same instance does not pick it up.
	/// </summary>
	private bool bInit;

	/// <summary>
	/// The field name is an underscore plus the exact key it is loaded from: LoadValues stores
	/// GV(100101) in _100101.v. Each keyed field below follows the same rule, so searching for the
	/// number finds both the declaration and its assignment.
	/// </summary>
	public SecurityFloat _100101 = new SecurityFloat(1f);

	// 전술 패널 격자의 가로/세로 배율 (테이블 값이 아님, LoadValues 가 바꾸지 않는다)
	public SecurityFloat panelH = new SecurityFloat(1f);
	/// <summary>
	/// Like panelH, this is independent of bInit and of the loading pass, so its value depends only
	/// on what callers write to it.
	/// </summary>
	public SecurityFloat panelV = new SecurityFloat(1f);

	/// <summary>
	/// Declarations follow ascending key order, the same order as the assignments in LoadValues.
	/// When adding a key, put the field and its assignment at matching positions in both lists so
	/// that an unpaired field is easy to spot.
	/// </summary>
	public SecurityFloat _100102 = new SecurityFloat(1f);

	public SecurityFloat _100103 = new SecurityFloat(1f);

	public SecurityFloat _100104 = new SecurityFloat(1f);

	public SecurityFloat _100105 = new SecurityFloat(1f);

	/// <summary>
	/// The keys are not contiguous and jump here from 100105 to 100201. LoadValues does not loop
	/// over a range, so a key is read only because its own assignment names it.
	/// </summary>
	public SecurityFloat _100201 = new SecurityFloat(1f);

	public SecurityFloat _100202 = new SecurityFloat(1f);

	public SecurityFloat _100203 = new SecurityFloat(1f);

	/// <summary>
	/// 100301 is the only key between 100203 and 100401. Its assignment likewise sits between the
	/// 100203 and 100401 reads in LoadValues.
	/// </summary>
	public SecurityFloat _100301 = new SecurityFloat(1f);

	public SecurityFloat _100401 = new SecurityFloat(1f);

	public SecurityFloat _100402 = new SecurityFloat(1f);

	public SecurityFloat _100403 = new SecurityFloat(1f);

	public SecurityFloat _100501 = new SecurityFloat(1f);

	public SecurityFloat _100502 = new SecurityFloat(1f);

	public SecurityFloat _100601 = new SecurityFloat(1f);

	public SecurityFloat _100602 = new SecurityFloat(1f);

	public SecurityFloat _100701 = new SecurityFloat(1f);

	public SecurityFloat _100702 = new SecurityFloat(1f);

	public SecurityFloat _100801 = new SecurityFloat(1f);

	public SecurityFloat _100802 = new SecurityFloat(1f);

	public SecurityFloat _100803 = new SecurityFloat(1f);

	public SecurityFloat _100804 = new SecurityFloat(1f);

	public SecurityFloat _100901 = new SecurityFloat(1f);

	public SecurityFloat _100902 = new SecurityFloat(1f);

	public SecurityFloat _100903 = new SecurityFloat(1f);

	/// <summary>
	/// The keys jump from 100903 to 101001. Any field declared with a key in that gap but given no
	/// assignment would keep 1f for the life of the instance.
	/// </summary>
	public SecurityFloat _101001 = new SecurityFloat(1f);

	public SecurityFloat _101002 = new SecurityFloat(1f);

	public SecurityFloat _101003 = new SecurityFloat(1f);

	public SecurityFloat _101101 = new SecurityFloat(1f);

	public SecurityFloat _101102 = new SecurityFloat(1f);

	public SecurityFloat _101103 = new SecurityFloat(1f);

	public SecurityFloat _101104 = new SecurityFloat(1f);

	public SecurityFloat _101105 = new SecurityFloat(1f);

	/// <summary>
	/// The keys jump from 101105 straight to 101141 and then to 101151. In LoadValues the reads for
	/// these two sit right after the 101105 read, keeping both lists in step.
	/// </summary>
	public SecurityFloat _101141 = new SecurityFloat(1f);

	public SecurityFloat _101151 = new SecurityFloat(1f);

	public SecurityFloat _101201 = new SecurityFloat(1f);

	public SecurityFloat _101202 = new SecurityFloat(1f);

	public SecurityFloat _101203 = new SecurityFloat(1f);

	public SecurityFloat _101204 = new SecurityFloat(1f);

	public SecurityFloat _101205 = new SecurityFloat(1f);

	public SecurityFloat _101206 = new SecurityFloat(1f);

	/// <summary>
	/// 101241 to 101244 follow 101206 with no keys in between. Each of the four has its own
	/// declaration and its own read.
	/// </summary>
	public SecurityFloat _101241 = new SecurityFloat(1f);

	public SecurityFloat _101242 = new SecurityFloat(1f);

	public SecurityFloat _101243 = new SecurityFloat(1f);

	public SecurityFloat _101244 = new SecurityFloat(1f);

	public SecurityFloat _101301 = new SecurityFloat(1f);

	public SecurityFloat _101302 = new SecurityFloat(1f);

	public SecurityFloat _101303 = new SecurityFloat(1f);

	public SecurityFloat _101401 = new SecurityFloat(1f);

	public SecurityFloat _101402 = new SecurityFloat(1f);

	public SecurityFloat _101403 = new SecurityFloat(1f);

	public SecurityFloat _101501 = new SecurityFloat(1f);

	public SecurityFloat _101502 = new SecurityFloat(1f);

	public SecurityFloat _101503 = new SecurityFloat(1f);

	public SecurityFloat _101504 = new SecurityFloat(1f);

	public SecurityFloat _101505 = new SecurityFloat(1f);

	public SecurityFloat _101506 = new SecurityFloat(1f);

	public SecurityFloat _101507 = new SecurityFloat(1f);

	public SecurityFloat _101601 = new SecurityFloat(1f);

	public SecurityFloat _101602 = new SecurityFloat(1f);

	public SecurityFloat _101701 = new SecurityFloat(1f);

	public SecurityFloat _101702 = new SecurityFloat(1f);

	public SecurityFloat _101703 = new SecurityFloat(1f);

	public SecurityFloat _101704 = new SecurityFloat(1f);

	public SecurityFloat _101705 = new SecurityFloat(1f);

	public SecurityFloat _101706 = new SecurityFloat(1f);

	public SecurityFloat _101801 = new SecurityFloat(1f);

	public SecurityFloat _101802 = new SecurityFloat(1f);

	public SecurityFloat _101803 = new SecurityFloat(1f);

	/// <summary>
	/// Keys 101801 to 101853 come in runs of three spaced by ten: 01–03, 11–13, 21–23, 31–33, 41–43
	/// and 51–53, making 18 fields. Each run has matching reads in LoadValues.
	/// </summary>
	public SecurityFloat _101811 = new SecurityFloat(1f);

	public SecurityFloat _101812 = new SecurityFloat(1f);

	public SecurityFloat _101813 = new SecurityFloat(1f);

	public SecurityFloat _101821 = new SecurityFloat(1f);

	public SecurityFloat _101822 = new SecurityFloat(1f);

	public SecurityFloat _101823 = new SecurityFloat(1f);

	public SecurityFloat _101831 = new SecurityFloat(1f);

	public SecurityFloat _101832 = new SecurityFloat(1f);

	public SecurityFloat _101833 = new SecurityFloat(1f);

	public SecurityFloat _101841 = new SecurityFloat(1f);

	public SecurityFloat _101842 = new SecurityFloat(1f);

	public SecurityFloat _101843 = new SecurityFloat(1f);

	public SecurityFloat _101851 = new SecurityFloat(1f);

	public SecurityFloat _101852 = new SecurityFloat(1f);

	public SecurityFloat _101853 = new SecurityFloat(1f);

	/// <summary>
	/// 101901 stands alone between 101853 and 102001. Its assignment is likewise the single read
	/// between those keys.
	/// </summary>
	public SecurityFloat _101901 = new SecurityFloat(1f);

	public SecurityFloat _102001 = new SecurityFloat(1f);

	public SecurityFloat _102002 = new SecurityFloat(1f);

	public SecurityFloat _102011 = new SecurityFloat(1f);

	public SecurityFloat _102012 = new SecurityFloat(1f);

	public SecurityFloat _102021 = new SecurityFloat(1f);

	public SecurityFloat _102031 = new SecurityFloat(1f);

	public SecurityFloat _102032 = new SecurityFloat(1f);

	public SecurityFloat _102033 = new SecurityFloat(1f);

	public SecurityFloat _102034 = new SecurityFloat(1f);

	public SecurityFloat _102035 = new SecurityFloat(1f);

	public SecurityFloat _102036 = new SecurityFloat(1f);

	/// <summary>
	/// 102101 and 102102 start a block that goes on with 102111 to 102114 and 102121 to 102122.
	/// Each field is still assigned one by one, so leaving out a single read would go unnoticed at
	/// run time and that field would read 1f.
	/// </summary>
	public SecurityFloat _102101 = new SecurityFloat(1f);

	public SecurityFloat _102102 = new SecurityFloat(1f);

	public SecurityFloat _102111 = new SecurityFloat(1f);

	public SecurityFloat _102112 = new SecurityFloat(1f);

	public SecurityFloat _102113 = new SecurityFloat(1f);

	public SecurityFloat _102114 = new SecurityFloat(1f);

	public SecurityFloat _102121 = new SecurityFloat(1f);

	public SecurityFloat _102122 = new SecurityFloat(1f);

	public SecurityFloat _102201 = new SecurityFloat(1f);

	public SecurityFloat _102202 = new SecurityFloat(1f);

	public SecurityFloat _102203 = new SecurityFloat(1f);

	public SecurityFloat _102221 = new SecurityFloat(1f);

	public SecurityFloat _102222 = new SecurityFloat(1f);

	public SecurityFloat _102301 = new SecurityFloat(1f);

	public SecurityFloat _102302 = new SecurityFloat(1f);

	public SecurityFloat _102311 = new SecurityFloat(1f);

	public SecurityFloat _102321 = new SecurityFloat(1f);

	public SecurityFloat _102322 = new SecurityFloat(1f);

	public SecurityFloat _102401 = new SecurityFloat(1f);

	/// <summary>
	/// 102501, 102502, 102511 and 102512 follow the lone 102401. As with every field here, the name
	/// and the key passed to GV are the same digits.
	/// </summary>
	public SecurityFloat _102501 = new SecurityFloat(1f);

	public SecurityFloat _102502 = new SecurityFloat(1f);

	public SecurityFloat _102511 = new SecurityFloat(1f);

	public SecurityFloat _102512 = new SecurityFloat(1f);

	public SecurityFloat _102601 = new SecurityFloat(1f);

	public SecurityFloat _102602 = new SecurityFloat(1f);

	public SecurityFloat _102603 = new SecurityFloat(1f);

	public SecurityFloat _102604 = new SecurityFloat(1f);

	public SecurityFloat _102605 = new SecurityFloat(1f);

	/// <summary>
	/// 102621 to 102626 follow 102605, and the keys then skip to 102641 and 102661. The declaration
	/// order is the same as the read order in LoadValues.
	/// </summary>
	public SecurityFloat _102621 = new SecurityFloat(1f);

	public SecurityFloat _102622 = new SecurityFloat(1f);

	public SecurityFloat _102623 = new SecurityFloat(1f);

	public SecurityFloat _102624 = new SecurityFloat(1f);

	public SecurityFloat _102625 = new SecurityFloat(1f);

	public SecurityFloat _102626 = new SecurityFloat(1f);

	public SecurityFloat _102641 = new SecurityFloat(1f);

	public SecurityFloat _102642 = new SecurityFloat(1f);

	public SecurityFloat _102661 = new SecurityFloat(1f);

	public SecurityFloat _102662 = new SecurityFloat(1f);

	public SecurityFloat _102663 = new SecurityFloat(1f);

	public SecurityFloat _102701 = new SecurityFloat(1f);

	public SecurityFloat _102702 = new SecurityFloat(1f);

	public SecurityFloat _102801 = new SecurityFloat(1f);

	public SecurityFloat _102802 = new SecurityFloat(1f);

	public SecurityFloat _102803 = new SecurityFloat(1f);

	public SecurityFloat _102901 = new SecurityFloat(1f);

	/// <summary>
	/// 103001 sits alone between 102901 and 103101. A field can be the only one for its key range
	/// and still needs the same paired read.
	/// </summary>
	public SecurityFloat _103001 = new SecurityFloat(1f);

	public SecurityFloat _103101 = new SecurityFloat(1f);

	public SecurityFloat _103102 = new SecurityFloat(1f);

	public SecurityFloat _103103 = new SecurityFloat(1f);

	public SecurityFloat _103104 = new SecurityFloat(1f);

	public SecurityFloat _103201 = new SecurityFloat(1f);

	public SecurityFloat _103202 = new SecurityFloat(1f);

	public SecurityFloat _103203 = new SecurityFloat(1f);

	public SecurityFloat _103204 = new SecurityFloat(1f);

	public SecurityFloat _103301 = new SecurityFloat(1f);

	public SecurityFloat _103401 = new SecurityFloat(1f);

	/// <summary>
	/// This starts the longest contiguous stretch: 103501 to 103517, then 103521 to 103537, then
	/// 103541 to 103549. The reads in LoadValues list these in the same order, so the two lists can
	/// be checked side by side.
	/// </summary>
	public SecurityFloat _103501 = new SecurityFloat(1f);

	public SecurityFloat _103502 = new SecurityFloat(1f);

	public SecurityFloat _103503 = new SecurityFloat(1f);

	public SecurityFloat _103504 = new SecurityFloat(1f);

	public SecurityFloat _103505 = new SecurityFloat(1f);

	public SecurityFloat _103506 = new SecurityFloat(1f);

	public SecurityFloat _103507 = new SecurityFloat(1f);

	public SecurityFloat _103508 = new SecurityFloat(1f);

	public SecurityFloat _103509 = new SecurityFloat(1f);

	public SecurityFloat _103510 = new SecurityFloat(1f);

	public SecurityFloat _103511 = new SecurityFloat(1f);

	public SecurityFloat _103512 = new SecurityFloat(1f);

	public SecurityFloat _103513 = new SecurityFloat(1f);

	public SecurityFloat _103514 = new SecurityFloat(1f);

	public SecurityFloat _103515 = new SecurityFloat(1f);

	public SecurityFloat _103516 = new SecurityFloat(1f);

	public SecurityFloat _103517 = new SecurityFloat(1f);

	public SecurityFloat _103521 = new SecurityFloat(1f);

	public SecurityFloat _103522 = new SecurityFloat(1f);

	public SecurityFloat _103523 = new SecurityFloat(1f);

	public SecurityFloat _103524 = new SecurityFloat(1f);

	public SecurityFloat _103525 = new SecurityFloat(1f);

	public SecurityFloat _103526 = new SecurityFloat(1f);

	public SecurityFloat _103527 = new SecurityFloat(1f);

	public SecurityFloat _103528 = new SecurityFloat(1f);

	public SecurityFloat _103529 = new SecurityFloat(1f);

	public SecurityFloat _103530 = new SecurityFloat(1f);

	public SecurityFloat _103531 = new SecurityFloat(1f);

	public SecurityFloat _103532 = new SecurityFloat(1f);

	public SecurityFloat _103533 = new SecurityFloat(1f);

	public SecurityFloat _103534 = new SecurityFloat(1f);

	public SecurityFloat _103535 = new SecurityFloat(1f);

	public SecurityFloat _103536 = new SecurityFloat(1f);

	public SecurityFloat _103537 = new SecurityFloat(1f);

	public SecurityFloat _103541 = new SecurityFloat(1f);

	public SecurityFloat _103542 = new SecurityFloat(1f);

	public SecurityFloat _103543 = new SecurityFloat(1f);

	public SecurityFloat _103544 = new SecurityFloat(1f);

	public SecurityFloat _103545 = new SecurityFloat(1f);

	public SecurityFloat _103546 = new SecurityFloat(1f);

	public SecurityFloat _103547 = new SecurityFloat(1f);

	public SecurityFloat _103548 = new SecurityFloat(1f);

	public SecurityFloat _103549 = new SecurityFloat(1f);

	public SecurityFloat _103601 = new SecurityFloat(1f);

	public SecurityFloat _103602 = new SecurityFloat(1f);

	public SecurityFloat _103603 = new SecurityFloat(1f);

	public SecurityFloat _103701 = new SecurityFloat(1f);

	public SecurityFloat _103702 = new SecurityFloat(1f);

	public SecurityFloat _103731 = new SecurityFloat(1f);

	public SecurityFloat _103732 = new SecurityFloat(1f);

	public SecurityFloat _103801 = new SecurityFloat(1f);

	public SecurityFloat _103802 = new SecurityFloat(1f);

	public SecurityFloat _103831 = new SecurityFloat(1f);

	public SecurityFloat _103832 = new SecurityFloat(1f);

	public SecurityFloat _103901 = new SecurityFloat(1f);

	public SecurityFloat _103902 = new SecurityFloat(1f);

	public SecurityFloat _104001 = new SecurityFloat(1f);

	public SecurityFloat _104002 = new SecurityFloat(1f);

	/// <summary>
	/// The keys jump from 104002 to 104301, then to 104401 through 104410. There are no keys
	/// between 104002 and 104301 in either list.
	/// </summary>
	public SecurityFloat _104301 = new SecurityFloat(1f);

	public SecurityFloat _104401 = new SecurityFloat(1f);

	public SecurityFloat _104402 = new SecurityFloat(1f);

	public SecurityFloat _104403 = new SecurityFloat(1f);

	public SecurityFloat _104404 = new SecurityFloat(1f);

	public SecurityFloat _104405 = new SecurityFloat(1f);

	public SecurityFloat _104406 = new SecurityFloat(1f);

	public SecurityFloat _104407 = new SecurityFloat(1f);

	public SecurityFloat _104408 = new SecurityFloat(1f);

	public SecurityFloat _104409 = new SecurityFloat(1f);

	public SecurityFloat _104410 = new SecurityFloat(1f);

	public SecurityFloat _104501 = new SecurityFloat(1f);

	public SecurityFloat _104502 = new SecurityFloat(1f);

	public SecurityFloat _104503 = new SecurityFloat(1f);

	public SecurityFloat _104511 = new SecurityFloat(1f);

	public SecurityFloat _104512 = new SecurityFloat(1f);

	public SecurityFloat _104513 = new SecurityFloat(1f);

	/// <summary>
	/// 104701 is alone between 104513 and 104801. Like the other singletons, it gets a value only
	/// from its own read.
	/// </summary>
	public SecurityFloat _104701 = new SecurityFloat(1f);

	public SecurityFloat _104801 = new SecurityFloat(1f);

	public SecurityFloat _104802 = new SecurityFloat(1f);

	public SecurityFloat _104803 = new SecurityFloat(1f);

	public SecurityFloat _104901 = new SecurityFloat(1f);

	/// <summary>
	/// 105101 to 105113 form a contiguous run of thirteen keys, followed by the lone 105201. Each
	/// of the thirteen has its own assignment in the same order.
	/// </summary>
	public SecurityFloat _105101 = new SecurityFloat(1f);

	public SecurityFloat _105102 = new SecurityFloat(1f);

	public SecurityFloat _105103 = new SecurityFloat(1f);

	public SecurityFloat _105104 = new SecurityFloat(1f);

	public SecurityFloat _105105 = new SecurityFloat(1f);

	public SecurityFloat _105106 = new SecurityFloat(1f);

	public SecurityFloat _105107 = new SecurityFloat(1f);

	public SecurityFloat _105108 = new SecurityFloat(1f);

	public SecurityFloat _105109 = new SecurityFloat(1f);

	public SecurityFloat _105110 = new SecurityFloat(1f);

	public SecurityFloat _105111 = new SecurityFloat(1f);

	public SecurityFloat _105112 = new SecurityFloat(1f);

	public SecurityFloat _105113 = new SecurityFloat(1f);

	public SecurityFloat _105201 = new SecurityFloat(1f);

	public SecurityFloat _105301 = new SecurityFloat(1f);

	public SecurityFloat _105302 = new SecurityFloat(1f);

	public SecurityFloat _105303 = new SecurityFloat(1f);

	public SecurityFloat _105304 = new SecurityFloat(1f);

	public SecurityFloat _105311 = new SecurityFloat(1f);

	public SecurityFloat _105312 = new SecurityFloat(1f);

	public SecurityFloat _105313 = new SecurityFloat(1f);

	public SecurityFloat _105314 = new SecurityFloat(1f);

	public SecurityFloat _105321 = new SecurityFloat(1f);

	public SecurityFloat _105322 = new SecurityFloat(1f);

	public SecurityFloat _105323 = new SecurityFloat(1f);

	public SecurityFloat _105324 = new SecurityFloat(1f);

	public SecurityFloat _105331 = new SecurityFloat(1f);

	public SecurityFloat _105332 = new SecurityFloat(1f);

	public SecurityFloat _105333 = new SecurityFloat(1f);

	public SecurityFloat _105334 = new SecurityFloat(1f);

	public SecurityFloat _105341 = new SecurityFloat(1f);

	public SecurityFloat _105342 = new SecurityFloat(1f);

	public SecurityFloat _105343 = new SecurityFloat(1f);

	public SecurityFloat _105401 = new SecurityFloat(1f);

	public SecurityFloat _105402 = new SecurityFloat(1f);

	public SecurityFloat _105403 = new SecurityFloat(1f);

	public SecurityFloat _105411 = new SecurityFloat(1f);

	public SecurityFloat _105412 = new SecurityFloat(1f);

	public SecurityFloat _105413 = new SecurityFloat(1f);

	public SecurityFloat _105414 = new SecurityFloat(1f);

	public SecurityFloat _105415 = new SecurityFloat(1f);

	public SecurityFloat _105416 = new SecurityFloat(1f);

	public SecurityFloat _105431 = new SecurityFloat(1f);

	public SecurityFloat _105432 = new SecurityFloat(1f);

	public SecurityFloat _105433 = new SecurityFloat(1f);

	public SecurityFloat _105441 = new SecurityFloat(1f);

	public SecurityFloat _105442 = new SecurityFloat(1f);

	public SecurityFloat _105443 = new SecurityFloat(1f);

	public SecurityFloat _105444 = new SecurityFloat(1f);

	public SecurityFloat _105445 = new SecurityFloat(1f);

	public SecurityFloat _105446 = new SecurityFloat(1f);

	public SecurityFloat _105447 = new SecurityFloat(1f);

	public SecurityFloat _105501 = new SecurityFloat(1f);

	public SecurityFloat _105502 = new SecurityFloat(1f);

	public SecurityFloat _105511 = new SecurityFloat(1f);

	public SecurityFloat _105512 = new SecurityFloat(1f);

	public SecurityFloat _105513 = new SecurityFloat(1f);

	public SecurityFloat _105514 = new SecurityFloat(1f);

	public SecurityFloat _105515 = new SecurityFloat(1f);

	/// <summary>
	/// 105701 sits between 105515 and 105801. Before LoadValues runs it reads 1f like every keyed
	/// field.
	/// </summary>
	public SecurityFloat _105701 = new SecurityFloat(1f);

	public SecurityFloat _105801 = new SecurityFloat(1f);

	public SecurityFloat _105802 = new SecurityFloat(1f);

	public SecurityFloat _105803 = new SecurityFloat(1f);

	public SecurityFloat _105804 = new SecurityFloat(1f);

	public SecurityFloat _105805 = new SecurityFloat(1f);

	public SecurityFloat _105806 = new SecurityFloat(1f);

	public SecurityFloat _105807 = new SecurityFloat(1f);

	public SecurityFloat _105808 = new SecurityFloat(1f);

	public SecurityFloat _105809 = new SecurityFloat(1f);

	public SecurityFloat _105810 = new SecurityFloat(1f);

	public SecurityFloat _105831 = new SecurityFloat(1f);

	public SecurityFloat _105832 = new SecurityFloat(1f);

	public SecurityFloat _105833 = new SecurityFloat(1f);

	public SecurityFloat _105834 = new SecurityFloat(1f);

	/// <summary>
	/// The 1059xx keys are irregular: 105901, then 105905, then 105911 to 105913, then 105916 to
	/// 105918, then 105924 to 105929. Anyone adding or removing one should check both lists by eye,
	/// because no rule generates these keys.
	/// </summary>
	public SecurityFloat _105901 = new SecurityFloat(1f);

	public SecurityFloat _105905 = new SecurityFloat(1f);

	public SecurityFloat _105911 = new SecurityFloat(1f);

	public SecurityFloat _105912 = new SecurityFloat(1f);

	public SecurityFloat _105913 = new SecurityFloat(1f);

	public SecurityFloat _105916 = new SecurityFloat(1f);

	public SecurityFloat _105917 = new SecurityFloat(1f);

	public SecurityFloat _105918 = new SecurityFloat(1f);

	public SecurityFloat _105924 = new SecurityFloat(1f);

	public SecurityFloat _105925 = new SecurityFloat(1f);

	public SecurityFloat _105926 = new SecurityFloat(1f);

	public SecurityFloat _105927 = new SecurityFloat(1f);

	public SecurityFloat _105928 = new SecurityFloat(1f);

	public SecurityFloat _105929 = new SecurityFloat(1f);

	/// <summary>
	/// From 105931 onward the keys come in runs within each ten: 31–35, 41–45, 51–55, 61–65, then
	/// 71–78, 81–88 and 91–98. A reader cannot assume every run has the same length.
	/// </summary>
	public SecurityFloat _105931 = new SecurityFloat(1f);

	public SecurityFloat _105932 = new SecurityFloat(1f);

	public SecurityFloat _105933 = new SecurityFloat(1f);

	public SecurityFloat _105934 = new SecurityFloat(1f);

	public SecurityFloat _105935 = new SecurityFloat(1f);

	public SecurityFloat _105941 = new SecurityFloat(1f);

	public SecurityFloat _105942 = new SecurityFloat(1f);

	public SecurityFloat _105943 = new SecurityFloat(1f);

	public SecurityFloat _105944 = new SecurityFloat(1f);

	public SecurityFloat _105945 = new SecurityFloat(1f);

	public SecurityFloat _105951 = new SecurityFloat(1f);

	public SecurityFloat _105952 = new SecurityFloat(1f);

	public SecurityFloat _105953 = new SecurityFloat(1f);

	public SecurityFloat _105954 = new SecurityFloat(1f);

	public SecurityFloat _105955 = new SecurityFloat(1f);

	public SecurityFloat _105961 = new SecurityFloat(1f);

	public SecurityFloat _105962 = new SecurityFloat(1f);

	public SecurityFloat _105963 = new SecurityFloat(1f);

	public SecurityFloat _105964 = new SecurityFloat(1f);

	public SecurityFloat _105965 = new SecurityFloat(1f);

	public SecurityFloat _105971 = new SecurityFloat(1f);

	public SecurityFloat _105972 = new SecurityFloat(1f);

	public SecurityFloat _105973 = new SecurityFloat(1f);

	public SecurityFloat _105974 = new SecurityFloat(1f);

	public SecurityFloat _105975 = new SecurityFloat(1f);

	public SecurityFloat _105976 = new SecurityFloat(1f);

	public SecurityFloat _105977 = new SecurityFloat(1f);

	public SecurityFloat _105978 = new SecurityFloat(1f);

	public SecurityFloat _105981 = new SecurityFloat(1f);

	public SecurityFloat _105982 = new SecurityFloat(1f);

	public SecurityFloat _105983 = new SecurityFloat(1f);

	public SecurityFloat _105984 = new SecurityFloat(1f);

	public SecurityFloat _105985 = new SecurityFloat(1f);

	public SecurityFloat _105986 = new SecurityFloat(1f);

	public SecurityFloat _105987 = new SecurityFloat(1f);

	public SecurityFloat _105988 = new SecurityFloat(1f);

	public SecurityFloat _105991 = new SecurityFloat(1f);

	public SecurityFloat _105992 = new SecurityFloat(1f);

	public SecurityFloat _105993 = new SecurityFloat(1f);

	public SecurityFloat _105994 = new SecurityFloat(1f);

	public SecurityFloat _105995 = new SecurityFloat(1f);

	public SecurityFloat _105996 = new SecurityFloat(1f);

	public SecurityFloat _105997 = new SecurityFloat(1f);

	public SecurityFloat _105998 = new SecurityFloat(1f);

	/// <summary>
	/// 106001 to 106024 are in runs of four spaced by ten: 01–04, 11–14 and 21–24. Their reads
	/// follow the 105998 read in LoadValues.
	/// </summary>
	public SecurityFloat _106001 = new SecurityFloat(1f);

	public SecurityFloat _106002 = new SecurityFloat(1f);

	public SecurityFloat _106003 = new SecurityFloat(1f);

	public SecurityFloat _106004 = new SecurityFloat(1f);

	public SecurityFloat _106011 = new SecurityFloat(1f);

	public SecurityFloat _106012 = new SecurityFloat(1f);

	public SecurityFloat _106013 = new SecurityFloat(1f);

	public SecurityFloat _106014 = new SecurityFloat(1f);

	public SecurityFloat _106021 = new SecurityFloat(1f);

	public SecurityFloat _106022 = new SecurityFloat(1f);

	public SecurityFloat _106023 = new SecurityFloat(1f);

	public SecurityFloat _106024 = new SecurityFloat(1f);

	/// <summary>
	/// 107001 to 107004 follow 106024 after a large jump in keys. Their reads sit in the same
	/// relative place in LoadValues.
	/// </summary>
	public SecurityFloat _107001 = new SecurityFloat(1f);

	public SecurityFloat _107002 = new SecurityFloat(1f);

	public SecurityFloat _107003 = new SecurityFloat(1f);

	public SecurityFloat _107004 = new SecurityFloat(1f);

	/// <summary>
	/// 108101 is the highest key. A field declared after it without a matching read would keep 1f.
	/// </summary>
	public SecurityFloat _108101 = new SecurityFloat(1f);

	/// <summary>
	/// Copies each keyed value from GV into the field of the same name and runs its body only on
	/// the first call per instance. No value is checked or clamped here: whatever GV returns for a
	/// key, including zero or a negative number, is handed to v as it is. Code that reads the
	/// fields before this call sees 1f.
	/// </summary>
	public void LoadValues()
	{
		// Only the first call on an instance passes this test. Later calls return immediately, so
		// calling LoadValues from several places before reading fields costs one flag check.
		if (!bInit)
		{
			// The flag is raised before any read, not after the last one. If GameManager.Instance
			// or a GV call throws partway, the flag stays true and later calls skip the block.
			// Fields read before the failure hold loaded values, and the rest keep 1f.
			bInit = true;
			// Instance is read once into a local, so every GV call in this pass goes to the same
			// GameManager object.
			GameManager gameManager = GameManager.Instance;
			// Worked pairing: GV is called with 100101 and the result is stored in _100101.v. Each
			// line below repeats this with its own key. If a key did not match its field name, the
			// wrong value would be stored with no error.
			_100101.v = gameManager.GV(100101);
			_100102.v = gameManager.GV(100102);
			_100103.v = gameManager.GV(100103);
			_100104.v = gameManager.GV(100104);
			_100105.v = gameManager.GV(100105);
			// The reads move from the 1001xx keys to the 1002xx keys here, matching the
			// declaration order. Keeping the two orders identical is what lets a maintainer
			// compare them line for line.
			_100201.v = gameManager.GV(100201);
			_100202.v = gameManager.GV(100202);
			_100203.v = gameManager.GV(100203);
			_100301.v = gameManager.GV(100301);
			_100401.v = gameManager.GV(100401);
			_100402.v = gameManager.GV(100402);
			_100403.v = gameManager.GV(100403);
			_100501.v = gameManager.GV(100501);
			_100502.v = gameManager.GV(100502);
			_100601.v = gameManager.GV(100601);
			_100602.v = gameManager.GV(100602);
			_100701.v = gameManager.GV(100701);
			_100702.v = gameManager.GV(100702);
			_100801.v = gameManager.GV(100801);
			_100802.v = gameManager.GV(100802);
			_100803.v = gameManager.GV(100803);
			_100804.v = gameManager.GV(100804);
			_100901.v = gameManager.GV(100901);
			_100902.v = gameManager.GV(100902);
			_100903.v = gameManager.GV(100903);
			_101001.v = gameManager.GV(101001);
			_101002.v = gameManager.GV(101002);
			_101003.v = gameManager.GV(101003);
			_101101.v = gameManager.GV(101101);
			_101102.v = gameManager.GV(101102);
			_101103.v = gameManager.GV(101103);
			_101104.v = gameManager.GV(101104);
			_101105.v = gameManager.GV(101105);
			// The 101141 and 101151 reads come right after 101105, which is where their fields are
			// declared too.
			_101141.v = gameManager.GV(101141);
			_101151.v = gameManager.GV(101151);
			_101201.v = gameManager.GV(101201);
			_101202.v = gameManager.GV(101202);
			_101203.v = gameManager.GV(101203);
			_101204.v = gameManager.GV(101204);
			_101205.v = gameManager.GV(101205);
			_101206.v = gameManager.GV(101206);
			_101241.v = gameManager.GV(101241);
			_101242.v = gameManager.GV(101242);
			_101243.v = gameManager.GV(101243);
			_101244.v = gameManager.GV(101244);
			_101301.v = gameManager.GV(101301);
			_101302.v = gameManager.GV(101302);
			_101303.v = gameManager.GV(101303);
			_101401.v = gameManager.GV(101401);
			_101402.v = gameManager.GV(101402);
			_101403.v = gameManager.GV(101403);
			_101501.v = gameManager.GV(101501);
			_101502.v = gameManager.GV(101502);
			_101503.v = gameManager.GV(101503);
			_101504.v = gameManager.GV(101504);
			_101505.v = gameManager.GV(101505);
			_101506.v = gameManager.GV(101506);
			_101507.v = gameManager.GV(101507);
			_101601.v = gameManager.GV(101601);
			_101602.v = gameManager.GV(101602);
			_101701.v = gameManager.GV(101701);
			_101702.v = gameManager.GV(101702);
			_101703.v = gameManager.GV(101703);
			_101704.v = gameManager.GV(101704);
			_101705.v = gameManager.GV(101705);
			_101706.v = gameManager.GV(101706);
			// These 18 reads cover the 1018xx runs of three, from 101801 to 101853, in the same
			// order as their declarations.
			_101801.v = gameManager.GV(101801);
			_101802.v = gameManager.GV(101802);
			_101803.v = gameManager.GV(101803);
			_101811.v = gameManager.GV(101811);
			_101812.v = gameManager.GV(101812);
			_101813.v = gameManager.GV(101813);
			_101821.v = gameManager.GV(101821);
			_101822.v = gameManager.GV(101822);
			_101823.v = gameManager.GV(101823);
			_101831.v = gameManager.GV(101831);
			_101832.v = gameManager.GV(101832);
			_101833.v = gameManager.GV(101833);
			_101841.v = gameManager.GV(101841);
			_101842.v = gameManager.GV(101842);
			_101843.v = gameManager.GV(101843);
			_101851.v = gameManager.GV(101851);
			_101852.v = gameManager.GV(101852);
			_101853.v = gameManager.GV(101853);
			_101901.v = gameManager.GV(101901);
			// 102001 and 102002 come after the lone 101901 read. The key in each call is the same
			// as the digits in the target field's name.
			_102001.v = gameManager.GV(102001);
			_102002.v = gameManager.GV(102002);
			_102011.v = gameManager.GV(102011);
			_102012.v = gameManager.GV(102012);
			_102021.v = gameManager.GV(102021);
			_102031.v = gameManager.GV(102031);
			_102032.v = gameManager.GV(102032);
			_102033.v = gameManager.GV(102033);
			_102034.v = gameManager.GV(102034);
			_102035.v = gameManager.GV(102035);
			_102036.v = gameManager.GV(102036);
			_102101.v = gameManager.GV(102101);
			_102102.v = gameManager.GV(102102);
			_102111.v = gameManager.GV(102111);
			_102112.v = gameManager.GV(102112);
			_102113.v = gameManager.GV(102113);
			_102114.v = gameManager.GV(102114);
			_102121.v = gameManager.GV(102121);
			_102122.v = gameManager.GV(102122);
			_102201.v = gameManager.GV(102201);
			_102202.v = gameManager.GV(102202);
			_102203.v = gameManager.GV(102203);
			_102221.v = gameManager.GV(102221);
			_102222.v = gameManager.GV(102222);
			_102301.v = gameManager.GV(102301);
			_102302.v = gameManager.GV(102302);
			_102311.v = gameManager.GV(102311);
			_102321.v = gameManager.GV(102321);
			_102322.v = gameManager.GV(102322);
			_102401.v = gameManager.GV(102401);
			_102501.v = gameManager.GV(102501);
			_102502.v = gameManager.GV(102502);
			_102511.v = gameManager.GV(102511);
			_102512.v = gameManager.GV(102512);
			// The 1026xx reads run from 102601 to 102605, then 102621 to 102626, then 102641 to
			// 102642, then 102661 to 102663, mirroring the declarations.
			_102601.v = gameManager.GV(102601);
			_102602.v = gameManager.GV(102602);
			_102603.v = gameManager.GV(102603);
			_102604.v = gameManager.GV(102604);
			_102605.v = gameManager.GV(102605);
			_102621.v = gameManager.GV(102621);
			_102622.v = gameManager.GV(102622);
			_102623.v = gameManager.GV(102623);
			_102624.v = gameManager.GV(102624);
			_102625.v = gameManager.GV(102625);
			_102626.v = gameManager.GV(102626);
			_102641.v = gameManager.GV(102641);
			_102642.v = gameManager.GV(102642);
			_102661.v = gameManager.GV(102661);
			_102662.v = gameManager.GV(102662);
			_102663.v = gameManager.GV(102663);
			_102701.v = gameManager.GV(102701);
			_102702.v = gameManager.GV(102702);
			_102801.v = gameManager.GV(102801);
			_102802.v = gameManager.GV(102802);
			_102803.v = gameManager.GV(102803);
			_102901.v = gameManager.GV(102901);
			// 103001 is read on its own between the 102901 and 103101 reads. The stored value
			// depends only on what GV returns for that key.
			_103001.v = gameManager.GV(103001);
			_103101.v = gameManager.GV(103101);
			_103102.v = gameManager.GV(103102);
			_103103.v = gameManager.GV(103103);
			_103104.v = gameManager.GV(103104);
			_103201.v = gameManager.GV(103201);
			_103202.v = gameManager.GV(103202);
			_103203.v = gameManager.GV(103203);
			_103204.v = gameManager.GV(103204);
			_103301.v = gameManager.GV(103301);
			_103401.v = gameManager.GV(103401);
			// Reads for the 1035xx keys start here and cover 103501 to 103517, 103521 to 103537
			// and 103541 to 103549 without interruption.
			_103501.v = gameManager.GV(103501);
			_103502.v = gameManager.GV(103502);
			_103503.v = gameManager.GV(103503);
			_103504.v = gameManager.GV(103504);
			_103505.v = gameManager.GV(103505);
			_103506.v = gameManager.GV(103506);
			_103507.v = gameManager.GV(103507);
			_103508.v = gameManager.GV(103508);
			_103509.v = gameManager.GV(103509);
			_103510.v = gameManager.GV(103510);
			_103511.v = gameManager.GV(103511);
			_103512.v = gameManager.GV(103512);
			_103513.v = gameManager.GV(103513);
			_103514.v = gameManager.GV(103514);
			_103515.v = gameManager.GV(103515);
			_103516.v = gameManager.GV(103516);
			_103517.v = gameManager.GV(103517);
			_103521.v = gameManager.GV(103521);
			_103522.v = gameManager.GV(103522);
			_103523.v = gameManager.GV(103523);
			_103524.v = gameManager.GV(103524);
			_103525.v = gameManager.GV(103525);
			_103526.v = gameManager.GV(103526);
			_103527.v = gameManager.GV(103527);
			_103528.v = gameManager.GV(103528);
			_103529.v = gameManager.GV(103529);
			_103530.v = gameManager.GV(103530);
			_103531.v = gameManager.GV(103531);
			_103532.v = gameManager.GV(103532);
			_103533.v = gameManager.GV(103533);
			_103534.v = gameManager.GV(103534);
			_103535.v = gameManager.GV(103535);
			_103536.v = gameManager.GV(103536);
			_103537.v = gameManager.GV(103537);
			_103541.v = gameManager.GV(103541);
			_103542.v = gameManager.GV(103542);
			_103543.v = gameManager.GV(103543);
			_103544.v = gameManager.GV(103544);
			_103545.v = gameManager.GV(103545);
			_103546.v = gameManager.GV(103546);
			_103547.v = gameManager.GV(103547);
			_103548.v = gameManager.GV(103548);
			_103549.v = gameManager.GV(103549);
			_103601.v = gameManager.GV(103601);
			_103602.v = gameManager.GV(103602);
			_103603.v = gameManager.GV(103603);
			_103701.v = gameManager.GV(103701);
			_103702.v = gameManager.GV(103702);
			_103731.v = gameManager.GV(103731);
			_103732.v = gameManager.GV(103732);
			_103801.v = gameManager.GV(103801);
			_103802.v = gameManager.GV(103802);
			_103831.v = gameManager.GV(103831);
			_103832.v = gameManager.GV(103832);
			_103901.v = gameManager.GV(103901);
			_103902.v = gameManager.GV(103902);
			_104001.v = gameManager.GV(104001);
			_104002.v = gameManager.GV(104002);
			// The reads jump from 104002 to 104301, exactly as the declarations do. No key between
			// them is requested.
			_104301.v = gameManager.GV(104301);
			_104401.v = gameManager.GV(104401);
			_104402.v = gameManager.GV(104402);
			_104403.v = gameManager.GV(104403);
			_104404.v = gameManager.GV(104404);
			_104405.v = gameManager.GV(104405);
			_104406.v = gameManager.GV(104406);
			_104407.v = gameManager.GV(104407);
			_104408.v = gameManager.GV(104408);
			_104409.v = gameManager.GV(104409);
			_104410.v = gameManager.GV(104410);
			_104501.v = gameManager.GV(104501);
			_104502.v = gameManager.GV(104502);
			_104503.v = gameManager.GV(104503);
			_104511.v = gameManager.GV(104511);
			_104512.v = gameManager.GV(104512);
			_104513.v = gameManager.GV(104513);
			_104701.v = gameManager.GV(104701);
			_104801.v = gameManager.GV(104801);
			_104802.v = gameManager.GV(104802);
			_104803.v = gameManager.GV(104803);
			_104901.v = gameManager.GV(104901);
			// 105101 to 105113 are read one after another. If one of these lines were removed,
			// only that field would stay at 1f and the rest would load normally.
			_105101.v = gameManager.GV(105101);
			_105102.v = gameManager.GV(105102);
			_105103.v = gameManager.GV(105103);
			_105104.v = gameManager.GV(105104);
			_105105.v = gameManager.GV(105105);
			_105106.v = gameManager.GV(105106);
			_105107.v = gameManager.GV(105107);
			_105108.v = gameManager.GV(105108);
			_105109.v = gameManager.GV(105109);
			_105110.v = gameManager.GV(105110);
			_105111.v = gameManager.GV(105111);
			_105112.v = gameManager.GV(105112);
			_105113.v = gameManager.GV(105113);
			_105201.v = gameManager.GV(105201);
			_105301.v = gameManager.GV(105301);
			_105302.v = gameManager.GV(105302);
			_105303.v = gameManager.GV(105303);
			_105304.v = gameManager.GV(105304);
			_105311.v = gameManager.GV(105311);
			_105312.v = gameManager.GV(105312);
			_105313.v = gameManager.GV(105313);
			_105314.v = gameManager.GV(105314);
			_105321.v = gameManager.GV(105321);
			_105322.v = gameManager.GV(105322);
			_105323.v = gameManager.GV(105323);
			_105324.v = gameManager.GV(105324);
			_105331.v = gameManager.GV(105331);
			_105332.v = gameManager.GV(105332);
			_105333.v = gameManager.GV(105333);
			_105334.v = gameManager.GV(105334);
			_105341.v = gameManager.GV(105341);
			_105342.v = gameManager.GV(105342);
			_105343.v = gameManager.GV(105343);
			// 105401 to 105403, 105411 to 105416 and 105431 to 105447 follow here in declaration
			// order.
			_105401.v = gameManager.GV(105401);
			_105402.v = gameManager.GV(105402);
			_105403.v = gameManager.GV(105403);
			_105411.v = gameManager.GV(105411);
			_105412.v = gameManager.GV(105412);
			_105413.v = gameManager.GV(105413);
			_105414.v = gameManager.GV(105414);
			_105415.v = gameManager.GV(105415);
			_105416.v = gameManager.GV(105416);
			_105431.v = gameManager.GV(105431);
			_105432.v = gameManager.GV(105432);
			_105433.v = gameManager.GV(105433);
			_105441.v = gameManager.GV(105441);
			_105442.v = gameManager.GV(105442);
			_105443.v = gameManager.GV(105443);
			_105444.v = gameManager.GV(105444);
			_105445.v = gameManager.GV(105445);
			_105446.v = gameManager.GV(105446);
			_105447.v = gameManager.GV(105447);
			_105501.v = gameManager.GV(105501);
			_105502.v = gameManager.GV(105502);
			_105511.v = gameManager.GV(105511);
			_105512.v = gameManager.GV(105512);
			_105513.v = gameManager.GV(105513);
			_105514.v = gameManager.GV(105514);
			_105515.v = gameManager.GV(105515);
			_105701.v = gameManager.GV(105701);
			_105801.v = gameManager.GV(105801);
			_105802.v = gameManager.GV(105802);
			_105803.v = gameManager.GV(105803);
			_105804.v = gameManager.GV(105804);
			_105805.v = gameManager.GV(105805);
			_105806.v = gameManager.GV(105806);
			_105807.v = gameManager.GV(105807);
			_105808.v = gameManager.GV(105808);
			_105809.v = gameManager.GV(105809);
			_105810.v = gameManager.GV(105810);
			_105831.v = gameManager.GV(105831);
			_105832.v = gameManager.GV(105832);
			_105833.v = gameManager.GV(105833);
			_105834.v = gameManager.GV(105834);
			// The irregular 1059xx keys are read in exactly the order they are declared, including
			// the step from 105901 to 105905 and the later runs of five and eight.
			_105901.v = gameManager.GV(105901);
			_105905.v = gameManager.GV(105905);
			_105911.v = gameManager.GV(105911);
			_105912.v = gameManager.GV(105912);
			_105913.v = gameManager.GV(105913);
			_105916.v = gameManager.GV(105916);
			_105917.v = gameManager.GV(105917);
			_105918.v = gameManager.GV(105918);
			_105924.v = gameManager.GV(105924);
			_105925.v = gameManager.GV(105925);
			_105926.v = gameManager.GV(105926);
			_105927.v = gameManager.GV(105927);
			_105928.v = gameManager.GV(105928);
			_105929.v = gameManager.GV(105929);
			_105931.v = gameManager.GV(105931);
			_105932.v = gameManager.GV(105932);
			_105933.v = gameManager.GV(105933);
			_105934.v = gameManager.GV(105934);
			_105935.v = gameManager.GV(105935);
			_105941.v = gameManager.GV(105941);
			_105942.v = gameManager.GV(105942);
			_105943.v = gameManager.GV(105943);
			_105944.v = gameManager.GV(105944);
			_105945.v = gameManager.GV(105945);
			_105951.v = gameManager.GV(105951);
			_105952.v = gameManager.GV(105952);
			_105953.v = gameManager.GV(105953);
			_105954.v = gameManager.GV(105954);
			_105955.v = gameManager.GV(105955);
			_105961.v = gameManager.GV(105961);
			_105962.v = gameManager.GV(105962);
			_105963.v = gameManager.GV(105963);
			_105964.v = gameManager.GV(105964);
			_105965.v = gameManager.GV(105965);
			_105971.v = gameManager.GV(105971);
			_105972.v = gameManager.GV(105972);
			_105973.v = gameManager.GV(105973);
			_105974.v = gameManager.GV(105974);
			_105975.v = gameManager.GV(105975);
			_105976.v = gameManager.GV(105976);
			_105977.v = gameManager.GV(105977);
			_105978.v = gameManager.GV(105978);
			_105981.v = gameManager.GV(105981);
			_105982.v = gameManager.GV(105982);
			_105983.v = gameManager.GV(105983);
			_105984.v = gameManager.GV(105984);
			_105985.v = gameManager.GV(105985);
			_105986.v = gameManager.GV(105986);
			_105987.v = gameManager.GV(105987);
			_105988.v = gameManager.GV(105988);
			_105991.v = gameManager.GV(105991);
			_105992.v = gameManager.GV(105992);
			_105993.v = gameManager.GV(105993);
			_105994.v = gameManager.GV(105994);
			_105995.v = gameManager.GV(105995);
			_105996.v = gameManager.GV(105996);
			_105997.v = gameManager.GV(105997);
			_105998.v = gameManager.GV(105998);
			// The 1060xx reads come in runs of four, matching fields _106001 to _106024.
			_106001.v = gameManager.GV(106001);
			_106002.v = gameManager.GV(106002);
			_106003.v = gameManager.GV(106003);
			_106004.v = gameManager.GV(106004);
			_106011.v = gameManager.GV(106011);
			_106012.v = gameManager.GV(106012);
			_106013.v = gameManager.GV(106013);
			_106014.v = gameManager.GV(106014);
			_106021.v = gameManager.GV(106021);
			_106022.v = gameManager.GV(106022);
			_106023.v = gameManager.GV(106023);
			_106024.v = gameManager.GV(106024);
			// The 107001 to 107004 reads follow 106024 with no keys between them.
			_107001.v = gameManager.GV(107001);
			_107002.v = gameManager.GV(107002);
			_107003.v = gameManager.GV(107003);
			_107004.v = gameManager.GV(107004);
			// This is the final read. Once it completes, every keyed field holds its GV value, and
			// bInit, already true, keeps this block from running again on this instance.
			_108101.v = gameManager.GV(108101);
		}
	}
}
