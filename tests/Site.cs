using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Welririx.Inventory.Tests
{
	/// <summary>The site, started as the README starts it, on a port of its own.</summary>
	public class Site : IDisposable
	{
		public const string Address = "http://127.0.0.1:8090/";
		readonly Process server;

		public Site()
		{
			string start = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/start.sh");
			server = Process.Start(new ProcessStartInfo("setsid", "bash " + start + " 8090") { UseShellExecute = false });
			using (HttpClient http = new HttpClient())
				for (DateTime end = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500))
					try
					{
						http.GetAsync(Address + "Popup.aspx?applet=LocationPopupApplet").Result.EnsureSuccessStatusCode();
						return;
					}
					catch (Exception) when (DateTime.Now < end && !server.HasExited)
					{
					}
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM -- -" + server.Id).WaitForExit();
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}

	/// <summary>A popup opened from the host page, in a session of its own, driven by its buttons.</summary>
	public class Popup
	{
		readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
		readonly string url;
		string html;

		public Popup(string query)
		{
			url = Site.Address + "Popup.aspx?" + query;
			html = http.GetStringAsync(url).Result;
		}

		public string Status { get { return Decode(Regex.Match(html, "<p id=\"status\">(.*?)</p>").Groups[1].Value); } }

		/// <summary>The grid's rows, each the text of its cells.</summary>
		public List<string> Rows
		{
			get
			{
				return Regex.Matches(html, "<tr><td><input[^>]*/></td>(.*?)</tr>").Cast<Match>()
					.Select(m => string.Join(" ", Regex.Matches(m.Groups[1].Value, "<td>(.*?)</td>").Cast<Match>().Select(c => Decode(c.Groups[1].Value)))).ToList();
			}
		}

		public string Box(string id)
		{
			return Inputs().First(i => i["name"].EndsWith("$" + id))["value"];
		}

		/// <summary>Posts the form with the button whose text is button; a field "ebPartNumber=P-2" fills a box, "sGrid=1" checks a row.</summary>
		public Popup Click(string button, params string[] fields)
		{
			List<Dictionary<string, string>> inputs = Inputs();
			List<KeyValuePair<string, string>> form = inputs.Where(i => i["type"] != "checkbox" && (i["type"] != "submit" || i["value"] == button))
				.Select(i => new KeyValuePair<string, string>(i["name"], i["value"])).ToList();
			foreach (string[] field in fields.Select(f => f.Split('=')))
			{
				string name = inputs.First(i => i["name"].EndsWith("$" + field[0]))["name"];
				form.RemoveAll(p => p.Key == name);
				form.Add(new KeyValuePair<string, string>(name, field[1]));
			}
			html = http.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
			return this;
		}

		/// <summary>Checks the row that shows text, and selects.</summary>
		public Popup Select(string text)
		{
			return Click("Select", "sGrid=" + Rows.FindIndex(r => r.Contains(text)));
		}

		List<Dictionary<string, string>> Inputs()
		{
			return Regex.Matches(html, "<input [^>]*>").Cast<Match>()
				.Select(m => Regex.Matches(m.Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(a => a.Groups[1].Value, a => Decode(a.Groups[2].Value)))
				.Select(i => { if (!i.ContainsKey("value")) i["value"] = ""; return i; }).ToList();
		}

		static string Decode(string text)
		{
			return WebUtility.HtmlDecode(text);
		}
	}
}
