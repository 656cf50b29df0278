// Stands in for SimpleJson's JsonObject (as used by the Pomelo client): a string-keyed dictionary whose ToString() is its JSON.
using System.Collections.Generic;

namespace SimpleJson
{
	public class JsonObject : Dictionary<string, object>
	{
		public override string ToString() { return LitJson.JsonMapper.ToJson(this); }
	}
}
