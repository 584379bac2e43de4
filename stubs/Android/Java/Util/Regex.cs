// A stand-in for the Android host: `Java.Util.Regex` patterns over .NET's regular expressions.
namespace Java.Util.Regex
{
	public sealed class Pattern : Java.Lang.Object
	{
		readonly System.Text.RegularExpressions.Regex whole;

		Pattern(string regex) { whole = new System.Text.RegularExpressions.Regex("^(?:" + regex + ")\\z"); }

		public static Pattern Compile(string regex) => new Pattern(regex);

		public Matcher Matcher(string input) => new Matcher(whole, input);
	}

	public sealed class Matcher : Java.Lang.Object
	{
		readonly System.Text.RegularExpressions.Regex whole;
		readonly string input;

		internal Matcher(System.Text.RegularExpressions.Regex whole, string input)
		{
			this.whole = whole;
			this.input = input;
		}

		/// <summary>Whether the whole input matches.</summary>
		public bool Matches() => whole.IsMatch(input ?? "");
	}
}
