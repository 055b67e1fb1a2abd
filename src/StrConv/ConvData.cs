using System;
using System.Collections.Generic;
using System.Linq;

namespace CJoin.StrConv
{
    /// <summary>
    /// One conversion step of an output column: the IStrConv class name in CJoin.StrConv.Logic and
    /// its option values.
    /// </summary>
    public class ConvData
    {
        /// <summary>Every IStrConv in the assembly, ordered by Index.</summary>
        internal static readonly List<IStrConv> ConvList = typeof(ConvData).Assembly.GetTypes()
            .Where(t => typeof(IStrConv).IsAssignableFrom(t) && !t.IsInterface)
            .Select(t => (IStrConv)Activator.CreateInstance(t))
            .OrderBy(c => c.Index).ToList();

        public string ConvName { get; set; }

        public List<string> Options { get; set; } = new List<string>();

        internal IStrConv GetConv()
        {
            return ConvList.First(c => c.GetType().Name == ConvName);
        }

        public string Convert(string before)
        {
            return GetConv().Convert(before, Options.ToArray());
        }
    }
}
