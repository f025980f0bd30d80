// Stand-in for Unity's WWW and WWWForm: there is no network, so every request is recorded in
// WWW.Requests and ends on the next frame with an error and an empty text, as a server that always refuses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW : IYieldWait
	{
		/// <summary>One request the game made.</summary>
		public sealed class Request
		{
			public readonly string Url;
			/// <summary>The form's fields in the order they were added (empty without a form).</summary>
			public readonly List<KeyValuePair<string, string>> Fields;
			/// <summary>Time.frameCount when the request was made.</summary>
			public readonly int Frame;

			internal Request(string url, List<KeyValuePair<string, string>> fields, int frame)
			{
				Url = url;
				Fields = fields;
				Frame = frame;
			}

			/// <summary>The value of the first field of that name, or null.</summary>
			public string Field(string name)
			{
				foreach (KeyValuePair<string, string> field in Fields)
				{
					if (field.Key == name)
					{
						return field.Value;
					}
				}
				return null;
			}
		}

		/// <summary>Test hook: every request made, in order. A test may Clear it.</summary>
		public static readonly List<Request> Requests = new List<Request>();

		private readonly string m_url;
		private readonly int m_frame;

		public WWW(string url, WWWForm form)
		{
			m_url = url;
			m_frame = Time.frameCount;
			List<KeyValuePair<string, string>> fields = form == null
				? new List<KeyValuePair<string, string>>()
				: new List<KeyValuePair<string, string>>(form.m_fields);
			Requests.Add(new Request(url, fields, m_frame));
		}

		/// <summary>True from the frame after the request on.</summary>
		public bool isDone
		{
			get { return Time.frameCount > m_frame; }
		}

		/// <summary>Null while running; once done, why the request failed.</summary>
		public string error
		{
			get { return isDone ? "Could not resolve host: no network (" + m_url + ")" : null; }
		}

		/// <summary>Always empty: nothing is ever received.</summary>
		public string text
		{
			get { return ""; }
		}

		bool IYieldWait.keepWaiting
		{
			get { return !isDone; }
		}
	}
}
