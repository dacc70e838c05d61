/*
 * Checks that ServerSimpleJSON turns text into Dictionary, List, number, string, bool and null
 * values, and that truncated text throws FormatException.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class ServerSimpleJSONTests
	{
		[Fact]
		public void ReadsObjectsArraysNumbersStringsAndLiterals()
		{
			var d = (Dictionary<string, object>)new ServerSimpleJSON("{\"a\":1,\"b\":[2.5,\"x\\u0041\\n\"],\"c\":{\"t\":true,\"n\":null}}", true).parse();
			Assert.Equal(1, Convert.ToInt32(d["a"]));
			var b = (List<object>)d["b"];
			Assert.Equal(2.5, Convert.ToDouble(b[0]));
			Assert.Equal("xA\n", b[1]);
			var c = (Dictionary<string, object>)d["c"];
			Assert.Equal(true, c["t"]);
			Assert.Null(c["n"]);
		}

		[Fact]
		public void RejectsBrokenText()
		{
			Assert.Throws<FormatException>(() => new ServerSimpleJSON("{\"a\":", true).parse());
		}
	}
}
