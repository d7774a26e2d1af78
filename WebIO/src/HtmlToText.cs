using System.Net;
using System.Text.RegularExpressions;

/// <summary>
/// HTML 문서를 라벨에 찍을 일반 텍스트로 바꾼다. Scripts and styles are dropped, line and
/// block ends become line breaks, other tags are removed and entities decoded.
/// </summary>
public class HtmlToText
{
	static readonly Regex hiddenBlock = new Regex(@"<(script|style|head)[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
	static readonly Regex lineBreak = new Regex(@"<br\s*/?>|</(p|div|li|tr|h[1-6]|table|ul|ol)\s*>", RegexOptions.IgnoreCase);
	static readonly Regex anyTag = new Regex(@"<[^>]*>", RegexOptions.Singleline);
	static readonly Regex spaces = new Regex(@"[ \t\f\v]+");
	static readonly Regex blankLines = new Regex(@"\n\s*\n(\s*\n)+");

	public string Convert(string html)
	{
		if (string.IsNullOrEmpty(html))
			return string.Empty;

		// Line breaks in the source are only spacing in HTML; the tags decide where lines end.
		string text = html.Replace("\r", string.Empty).Replace("\n", " ");
		text = hiddenBlock.Replace(text, string.Empty);
		text = lineBreak.Replace(text, "\n");
		text = anyTag.Replace(text, string.Empty);
		text = WebUtility.HtmlDecode(text).Replace('\u00a0', ' ');
		text = spaces.Replace(text, " ");
		text = Regex.Replace(text, @" *\n *", "\n");
		text = blankLines.Replace(text, "\n\n");
		return text.Trim();
	}
}
