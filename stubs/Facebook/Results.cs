// Stand-in for the Facebook SDK for Unity's result types (IResult and its kinds, ResultContainer, GraphResult, AppRequestResult).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IGraphResult : IResult { }

	public class ResultContainer
	{
		public ResultContainer(string result)
		{
			RawResult = result;
			ResultDictionary = FacebookResult.ParseDictionary(result);
		}

		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
	}

	public abstract class ResultBase : IResult
	{
		public string Error { get; protected set; }
		public IDictionary<string, object> ResultDictionary { get; protected set; }
		public string RawResult { get; protected set; }
		public bool Cancelled { get; protected set; }
	}

	public class AppRequestResult : ResultBase, IAppRequestResult
	{
		public AppRequestResult(ResultContainer resultContainer)
		{
			RawResult = resultContainer.RawResult;
			ResultDictionary = resultContainer.ResultDictionary;
		}
	}

	public class GraphResult : ResultBase, IGraphResult
	{
		public GraphResult(WWW result)
		{
			Error = result.error;
			RawResult = string.IsNullOrEmpty(result.error) ? result.text : string.Empty;
			ResultDictionary = FacebookResult.ParseDictionary(RawResult);
		}
	}

	// The answer every dialog and Graph call of the stand-in gets: cancelled by the user, or failed with an error.
	internal sealed class FacebookResult : ResultBase, ILoginResult, IAppRequestResult, IShareResult, IAppInviteResult, IGraphResult
	{
		internal static FacebookResult CancelledResult()
		{
			FacebookResult r = new FacebookResult();
			r.Cancelled = true;
			r.RawResult = "{\"cancelled\":true}";
			r.ResultDictionary = ParseDictionary(r.RawResult);
			return r;
		}

		internal static FacebookResult FailedResult(string error)
		{
			FacebookResult r = new FacebookResult();
			r.Error = error;
			r.RawResult = string.Empty;
			return r;
		}

		// JSON object text to Dictionary<string, object> / List<object> / string / long / double / bool, as the SDK hands it out.
		internal static IDictionary<string, object> ParseDictionary(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToObject(doc.RootElement) as Dictionary<string, object>;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
