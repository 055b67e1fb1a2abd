/*
 * Runs each conversion by class name through ConvData.Convert and checks how it treats missing,
 * empty and null options and null input.
 */
using CJoin.StrConv;
using Xunit;

namespace CJoin.Tests
{
    public class ConvDataTests
    {
        static string Conv(string name, string before, params string[] options)
        {
            return new ConvData { ConvName = name, Options = new System.Collections.Generic.List<string>(options) }.Convert(before);
        }

        [Fact]
        public void ConversionsFollowTheirOptionRules()
        {
            Assert.Equal("a", Conv("None", "a"));
            Assert.Equal("x", Conv("Fixed", "a", "x"));
            Assert.Equal("a", Conv("Fixed", "a"));
            Assert.Equal("a-b", Conv("Replace", "a-b", "", "+"));
            Assert.Equal("a+b", Conv("Replace", "a-b", "-", "+"));
            Assert.Equal("", Conv("Replace", null, "-", "+"));
            Assert.Equal("x", Conv("Trim", " x ", ""));
            Assert.Equal("x", Conv("Trim", " x ", new string[] { null }));
            // Trim's option replaces the default whitespace set: trimming "* x*" by '*' and 'b'
            // keeps the inner space, giving " x".
            Assert.Equal(" x", Conv("Trim", "* x*", "*b"));
        }
    }
}
