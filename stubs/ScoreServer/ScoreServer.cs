// Stand-in for the game's score server, which can't be had here: a small HTTP server on
// localhost that keeps each name's best score. GET /scores answers every name and score, best
// first, a line "name<tab>score" each; POST /submit with the form fields name and score stores it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class ScoreServer
{
	/// <summary>The port is the argument, 8080 by default.</summary>
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		Start(port);
		Console.WriteLine("score server on http://localhost:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Answers on a background thread until the listener is stopped.</summary>
	public static HttpListener Start(int port)
	{
		var best = new Dictionary<string, int>();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
					Answer(listener.GetContext(), best);
			}
			catch (HttpListenerException)
			{
				// stopped
			}
			catch (ObjectDisposedException)
			{
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, Dictionary<string, int> best)
	{
		string path = context.Request.Url.AbsolutePath, body = "";
		if (path == "/submit" && context.Request.HttpMethod == "POST")
		{
			var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			int score;
			if (string.IsNullOrEmpty(form["name"]) || !int.TryParse(form["score"], out score))
				context.Response.StatusCode = 400;
			else if (!best.ContainsKey(form["name"]) || best[form["name"]] < score)
				best[form["name"]] = score;
		}
		else if (path == "/scores")
			body = string.Concat(best.OrderByDescending(entry => entry.Value).Select(entry => entry.Key + "\t" + entry.Value + "\n"));
		else
			context.Response.StatusCode = 404;
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
