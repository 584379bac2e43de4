// A stand-in for the Android host: `Android.Text` — styled text is its plain text (spans are kept but
// style nothing), HTML is its text without the tags.
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence
	{
	}

	public interface ISpannable : ISpanned
	{
		void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
	}

	public interface INoCopySpan : Java.Lang.IJavaObject
	{
	}

	public enum SpanTypes
	{
		ExclusiveExclusive = 33
	}

	public enum InputTypes
	{
		ClassPhone = 3
	}

	public class SpannableString : Java.Lang.Object, ISpannable
	{
		readonly string text;
		readonly List<Java.Lang.Object> spans = new List<Java.Lang.Object>();

		public SpannableString(string source) { text = source ?? ""; }

		public int Length() => text.Length;
		public char CharAt(int index) => text[index];
		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { spans.Add(what); }
		public override string ToString() => text;
	}

	public static class Html
	{
		/// <summary>The text without its tags: line breaks and paragraphs become new lines, entities are decoded.</summary>
		public static ISpanned FromHtml(string source)
		{
			var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
			return new SpannableString(text.TrimEnd('\n'));
		}
	}

	public static class TextUtils
	{
		/// <summary>Splits the text around matches of the regular expression; empty text has no parts.</summary>
		public static string[] Split(string text, string expression) =>
			string.IsNullOrEmpty(text) ? new string[0] : Regex.Split(text, expression);
	}
}

namespace Android.Text.Style
{
	public class ForegroundColorSpan : Java.Lang.Object
	{
		public ForegroundColorSpan(Android.Graphics.Color color) { }
	}
}
