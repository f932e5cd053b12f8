/*
 * Stand-in for the game's leaderboard web server (InsertUser.php and ScoresData.php).
 * POST /InsertUser.php stores a row (NamePost, ClassPost, ScorePost, TimePost);
 * GET /ScoresData.php returns the ten best rows as "Name:N|Class:C|Score:S|Time:T;" records.
 * Rows are kept in memory only and live only as long as the process runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public sealed class ScoresServer : IDisposable
{
    private sealed record Row(string Name, string Class, long Score, string Time);

    private readonly HttpListener listener = new HttpListener();
    private readonly List<Row> rows = new List<Row>();

    public ScoresServer(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(Serve);
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "POST" && path == "/InsertUser.php")
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            NameValueCollection form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            string name = form["NamePost"], cls = form["ClassPost"], score = form["ScorePost"], time = form["TimePost"];
            if (name == null || cls == null || time == null || !long.TryParse(score, out long value))
            {
                Reply(context, 400, "Missing field or score is not a whole number");
                return;
            }
            lock (rows)
            {
                rows.Add(new Row(name, cls, value, time));
            }
            Reply(context, 200, "New user created");
        }
        else if (request.HttpMethod == "GET" && path == "/ScoresData.php")
        {
            var text = new StringBuilder();
            lock (rows)
            {
                foreach (Row row in rows.OrderByDescending(r => r.Score).Take(10))
                {
                    text.Append($"Name:{row.Name}|Class:{row.Class}|Score:{row.Score}|Time:{row.Time};");
                }
            }
            Reply(context, 200, text.ToString());
        }
        else
        {
            Reply(context, 404, "Not found");
        }
    }

    private static void Reply(HttpListenerContext context, int status, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        using (new ScoresServer(port))
        {
            Console.WriteLine($"Scores server listening on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
