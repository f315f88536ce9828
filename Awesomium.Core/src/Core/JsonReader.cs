/*
 * Parses JSON text into plain .NET values by recursive descent over a StreamReader: ReadValue
 * peeks past whitespace and hands off to ReadObject, ReadArray, ReadString, ReadDouble,
 * ReadBoolean or TryReadNull, and the object and array readers call ReadValue again for each
 * element. Objects come back as JSONObject, arrays as ArrayList, numbers as int or double, and
 * quoted "\/Date(ms)\/" strings as UTC DateTime. The alreadyUsingDepth counter is shared across
 * the recursion, both to cap nesting and to find the outermost call, which alone checks for
 * trailing content. ReadJson wraps a whole string and turns any exception into a shared empty
 * object.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Awesomium.Core
{
	/// <summary>
	/// Holds per-parse state in its reader position and depth counter, so one instance serves one
	/// stream at a time.
	/// </summary>
	sealed class JsonReader
	{
		/// <summary>
		/// Anchored only at the start, so text after the closing slash still matches; the tick
		/// group allows a leading minus for dates before 1970.
		/// </summary>
		static readonly Regex CachedRegularExpression = new Regex(@"^/Date\((?<ticks>-?[0-9]+)\)/", RegexOptions.Compiled);
		/// <summary>
		/// Ticks of 1970-01-01 UTC, the epoch the millisecond count in a date string is added to.
		/// </summary>
		internal static readonly long DatetimeMinTimeTicks;
		/// <summary>
		/// One shared instance returned by ReadJson for every failed parse.
		/// </summary>
		static JSONObject emptyJsonObject;

		readonly StreamReader reader;

		/// <summary>
		/// Current nesting of ReadValue calls; zero again after a decrement means the outermost
		/// value has finished.
		/// </summary>
		int alreadyUsingDepth;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static JsonReader()
		{
			DatetimeMinTimeTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
			emptyJsonObject = new JSONObject();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JsonReader(StreamReader reader)
		{
		    this.reader = reader;
		}

	    [MethodImpl(MethodImplOptions.NoInlining)]
		static MemoryStream GenerateStreamFromString(string s)
		{
			// A null input becomes an empty stream, which ReadValue rejects, so ReadJson returns
			// the empty object.
			return new MemoryStream(Encoding.UTF8.GetBytes(s ?? ""));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JSValue ReadJson(string jsonString)
		{
			try
			{
				using (var stream = GenerateStreamFromString(jsonString))
				using (var sr = new StreamReader(stream))
				{
					var jsonReader = new JsonReader(sr);
					// The parsed value goes to JSObject.GetJSValue with both extra arguments null.
					return JSObject.GetJSValue(jsonReader.ReadValue(), null, null);
				}
			}
			catch
			{
				return (JSValue)emptyJsonObject;
			}
		}

		/// <summary>
		/// Reads next json value from the stream
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ReadValue()
		{
			IncrementDepth();

			object value = null;
			var nullValueRead = false;
			// The peek also consumes the leading whitespace, so each branch starts on the value's
			// first character.
			var nextCharacter = PeekNextCharAfterWhiteSpace();

			if (nextCharacter == '[')
			{
				value = ReadArray();
			}
			else if (nextCharacter == '{')
			{
				value = ReadObject();
			}
			else if (nextCharacter == '\'' || nextCharacter == '"')
			{
				bool startsWithEscape;
				var nextValue = ReadString(out startsWithEscape);
				value = nextValue;

				// Only a string whose first character after the quote was a backslash is tested,
				// so "\/Date(1000)\/" becomes a date but "/Date(1000)/" stays a string.
				if (startsWithEscape)
				{
					var match = CachedRegularExpression.Match(nextValue);
					if (match.Success)
					{
						var ticks = match.Groups["ticks"].Value;

						long ticksValue;
						if (long.TryParse(ticks, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out ticksValue))
						{
							// For 1000 ms: 1000 × 10000 ticks plus the epoch gives 1970-01-01
							// 00:00:01 UTC.
							value = new DateTime(ticksValue * TimeSpan.TicksPerMillisecond + DatetimeMinTimeTicks, DateTimeKind.Utc);
						}
					}
				}
			}
			else if (char.IsDigit(nextCharacter) || nextCharacter == '-' || nextCharacter == '.')
			{
				value = ReadDouble();
			}
			else if (nextCharacter == 't' || nextCharacter == 'f')
			{
				value = ReadBoolean();
			}
			else if (nextCharacter == 'n')
			{
				TryReadNull();
				nullValueRead = true;
			}

			// An unrecognised first character, including end of stream, leaves value null without
			// a null keyword and is rejected.
			if (value == null && !nullValueRead)
			{
				throw new InvalidOperationException("JSON: InvalidContent");
			}

			UpdateCountDepth();

			// Only the outermost call reaches depth 0 here; any non-whitespace after the top
			// value, as in "1 2", is an error.
			if (alreadyUsingDepth == 0 && PeekNextCharAfterWhiteSpace() != '\0')
			{
				throw new InvalidOperationException("JSON: InvalidContent");
			}

			return value;
		}

		/// <summary>
		/// Reads next char from the stream
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		char ReadChar()
		{
			var character = reader.Read();
			if (character < 0)
			{
				throw new InvalidOperationException("JSON: InvalidContent");
			}
			return (char) character;
		}

		/// <summary>
		/// Peeks next char from the stream ('\0': end of stream)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		char PeekCharacter()
		{
			if (reader.EndOfStream)
			{
				// End of stream is reported as '\0', which every caller treats as the stop signal.
				return '\0';
			}

			var character = reader.Peek();

			return (char) character;
		}

		/// <summary>
		/// Reads next n characters from the stream
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		string ReadCharacters(int n)
		{
			var stringBuilder = new StringBuilder();
			for (var count = 0; count < n; count++)
			{
				var nextCharacter = ReadChar();
				stringBuilder.Append(nextCharacter);
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns next character and skips white space
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		char PeekNextCharAfterWhiteSpace()
		{
			var nextCharacter = PeekCharacter();

			// Unlike PeekCharacter, this consumes the whitespace it skips.
			while (char.IsWhiteSpace(nextCharacter) && nextCharacter != 0)
			{
				ReadChar();
				nextCharacter = PeekCharacter();
			}

			return nextCharacter;
		}

		/// <summary>
		/// Reads next object from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		JSONObject ReadObject()
		{
			var jsonObject = new JSONObject();
			// Consumes the opening brace that ReadValue only peeked.
			ReadChar();

			while (true)
			{
				var nextCharacter = PeekNextCharAfterWhiteSpace();

				if (nextCharacter == '\0')
				{
					throw new InvalidOperationException("JSON: InvalidContent");
				}

				if (nextCharacter == '}')
				{
					ReadChar();
					return jsonObject;
				}

				// Once a member exists, a comma must come first; "{"a":1,}" reads the comma, then
				// ReadName returns an empty name and the extra-comma error is thrown.
				if (jsonObject.Count != 0)
				{
					if (nextCharacter != ',')
					{
						throw new InvalidOperationException("JSON: MissingMemberSeperator");
					}
					ReadChar();
				}

				// Member names may be quoted strings or bare identifiers such as {a:1}.
				var memberName = ReadName(quotedNameAccepted: true);

				if (string.IsNullOrEmpty(memberName))
				{
					throw new InvalidOperationException("JSON: InvalidJsonNameSpecifiedOrExtraComma");
				}

				nextCharacter = PeekNextCharAfterWhiteSpace();
				if (nextCharacter != ':')
				{
					throw new InvalidOperationException("JSON: MissingNameValueSeperator");
				}
				ReadChar();

				var v = ReadValue();
				jsonObject.Add(memberName, v);
			}
		}

		/// <summary>
		/// Reads boolean from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool ReadBoolean()
		{
			// The whole identifier is read before comparing, so "trueish" fails rather than
			// yielding true.
			var value = ReadName(quotedNameAccepted: false);
			
			if (value != null && value.Equals("true", StringComparison.Ordinal))
			{
				return true;
			}
			
			if (value != null && value.Equals("false", StringComparison.Ordinal))
			{
				return false;
			}

			throw new InvalidOperationException("JSON");
		}

		/// <summary>
		/// Reads a name or keyword from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		string ReadName(bool quotedNameAccepted)
		{
			var nextCharacter = PeekNextCharAfterWhiteSpace();

			if (nextCharacter == '"' || nextCharacter == '\'')
			{
				if (!quotedNameAccepted)
				{
					// A quote where a keyword is expected gives null, which TryReadNull reports as
					// a missing member name.
					return null;
				}

				return ReadString();
			}

			var stringBuilder = new StringBuilder();

			// Returns an empty string when the first character is not an identifier character;
			// callers treat that as an error.
			while (nextCharacter == '_' || char.IsLetterOrDigit(nextCharacter) || nextCharacter == '$')
			{
				ReadChar();
				stringBuilder.Append(nextCharacter);
				// After the first character whitespace is no longer skipped, so it ends the name.
				nextCharacter = PeekCharacter();
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reads quoted string from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		string ReadString()
		{
			bool startsWithEscape;
			return ReadString(out startsWithEscape);
		}

		/// <summary>
		/// Reads quoted string from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		string ReadString(out bool startsWithEscape)
		{
			var quoteCharacter = ReadChar();
			var nextCharacter = ReadChar();
			// Recorded before the loop, so it reflects only the very first content character.
			startsWithEscape = nextCharacter == '\\';
			var stringBuilder = new StringBuilder();

			// Either quote character works, but a string ends only at the same kind it started
			// with; end of stream inside a string makes ReadChar throw.
			while (nextCharacter != quoteCharacter)
			{
				if (nextCharacter == '\\')
				{
					nextCharacter = ReadChar();

					if (nextCharacter == 'u')
					{
						var unicodeString = ReadCharacters(4);
						nextCharacter = (char) int.Parse(unicodeString, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
						stringBuilder.Append(nextCharacter);
					}
					else if (nextCharacter == 'b')
					{
						stringBuilder.Append('\b');
					}
					else if (nextCharacter == 'f')
					{
						stringBuilder.Append('\f');
					}
					else if (nextCharacter == 'n')
					{
						stringBuilder.Append('\n');
					}
					else if (nextCharacter == 'r')
					{
						stringBuilder.Append('\r');
					}
					else if (nextCharacter == 't')
					{
						stringBuilder.Append('\t');
					}
					else if (nextCharacter == '\\' || nextCharacter == '"' || nextCharacter == '/' || nextCharacter == '\'')
					{
						stringBuilder.Append(nextCharacter);
					}
					else
					{
						throw new InvalidOperationException("JSON: InvalidJsonUnrecognizedEscapeSequence");
					}
				}
				else
				{
					stringBuilder.Append(nextCharacter);
				}

				nextCharacter = ReadChar();
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reads a null keyword from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void TryReadNull()
		{
			var result = ReadName(quotedNameAccepted: false);
			if (result == null)
			{
				throw new InvalidOperationException("JSON: MissingMemberName");
			}

			if (!result.Equals("null", StringComparison.Ordinal))
			{
				throw new InvalidOperationException("JSON: InvalidKeyword");
			}
		}

		/// <summary>
		/// Reads next number and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		object ReadDouble()
		{
			var value = new StringBuilder();
			var character = PeekNextCharAfterWhiteSpace();

			// Whitespace ends the number, so "1 2" is read as 1 followed by 2.
			while (char.IsDigit(character) || character == '.' || character == '-' || character == '+' || character == 'E' || character == 'e')
			{
				value.Append(character);
				ReadChar();
				character = PeekCharacter();
			}

			var valueAsString = value.ToString();

			int intValue;
			// Integers come back as int when they fit; "3000000000" overflows and falls to double,
			// as does "1.5e3", giving 1500.
			if (int.TryParse(valueAsString, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out intValue))
			{
				return intValue;
			}

			double doubleValue;
			if (double.TryParse(valueAsString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out doubleValue))
			{
				return doubleValue;
			}
	
			// Sequences such as a lone "-" or "1-2" parse as neither and are rejected.
			throw new InvalidOperationException("JSON: InvalidContent");
		}

		/// <summary>
		/// Reads next array from the stream and moves to next character
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		ArrayList ReadArray()
		{
			var array = new ArrayList();
			// Consumes the opening bracket; "[1,]" fails because ReadValue then sees ']' and finds
			// no value.
			ReadChar();

			while (true)
			{
				var nextCharacter = PeekNextCharAfterWhiteSpace();
				if (nextCharacter == 0)
				{
					throw new InvalidOperationException("JSON: InvalidContent");
				}

				if (nextCharacter == ']')
				{
					ReadChar();
					break;
				}

				if (array.Count != 0)
				{
					if (nextCharacter != ',')
					{
						throw new InvalidOperationException("JSON: MissingArrayMemberSeperator");
					}
					ReadChar();
				}

				var c = ReadValue();
				array.Add(c);
			}

			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IncrementDepth()
		{
			alreadyUsingDepth += 1;
			// The check runs after incrementing, so 199 nested levels are accepted and the 200th
			// throws.
			if (alreadyUsingDepth == 200)
			{
				throw new InvalidOperationException("JSON: DeepRecursionException");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateCountDepth()
		{
			alreadyUsingDepth -= 1;
		}
	}
}
