// Replacement for PlistCS: reads plist text through plist-cil into plain .NET values.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		public static object readPlistSource(string source)
		{
			return ToValue(PropertyListParser.Parse(Encoding.UTF8.GetBytes(source)));
		}

		static object ToValue(NSObject o)
		{
			switch (o)
			{
			case NSDictionary d: return d.ToDictionary(e => e.Key, e => ToValue(e.Value));
			case NSArray a: return a.Select(ToValue).ToList();
			case NSString s: return s.Content;
			case NSNumber n: return n.isBoolean() ? n.ToBool() : n.isInteger() ? (object)n.ToInt() : n.ToDouble();
			default: return o.ToObject();
			}
		}
	}
}
