// Stand-in for the Open Exchange Rates web API that the app's OpenExchangeRatesClient calls (the
// real service can't be reached here). It listens on http://127.0.0.1:<port>/ (port from the first
// argument, default 5180) and answers GET /latest.json?app_id=<id> with
// {"timestamp": <now, unix seconds>, "base": "USD", "rates": {...}} computed from its own rates data
// file (rates.json beside it, or a path given as the second argument), read on every request.
// A missing or empty app_id gets a 401 error object; any other path gets a 404 error object.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ExchangeRatesServer
{
    public static class Program
    {
        public const int DefaultPort = 5180;

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var ratesPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "rates.json");
            using var listener = Start(port, ratesPath);
            Console.WriteLine($"Exchange rates stand-in listening on http://127.0.0.1:{port}/ (rates from {ratesPath}); Ctrl+C stops it.");
            var stopped = new TaskCompletionSource();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stopped.TrySetResult(); };
            stopped.Task.Wait();
        }

        /// <summary>
        /// Starts answering requests in the background; disposing the listener stops it.
        /// </summary>
        public static HttpListener Start(int port, string ratesPath)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }

                    Answer(context, ratesPath);
                }
            });
            return listener;
        }

        private static void Answer(HttpListenerContext context, string ratesPath)
        {
            var request = context.Request;
            int status;
            JsonObject body;
            if (request.Url.AbsolutePath != "/latest.json")
            {
                status = 404;
                body = Error(status, "not_found", "Only /latest.json is served here.");
            }
            else if (string.IsNullOrEmpty(request.QueryString["app_id"]))
            {
                status = 401;
                body = Error(status, "missing_app_id", "No app_id was given.");
            }
            else
            {
                status = 200;
                var data = JsonNode.Parse(File.ReadAllText(ratesPath));
                body = new JsonObject
                {
                    ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    ["base"] = data["base"].GetValue<string>(),
                    ["rates"] = data["rates"].DeepClone()
                };
            }

            var bytes = Encoding.UTF8.GetBytes(body.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JsonObject Error(int status, string message, string description) => new JsonObject
        {
            ["error"] = true,
            ["status"] = status,
            ["message"] = message,
            ["description"] = description
        };
    }
}
