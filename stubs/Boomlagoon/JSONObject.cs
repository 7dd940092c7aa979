// Stands in for Boomlagoon.JSON's JSONObject: a JSON object held in Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JObject values = new JObject();

		public override string ToString() { return values.ToString(Formatting.None); }
	}
}
